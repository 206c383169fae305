// The game's own namespaces that FieldScene names in a using line; nothing of them is used.
namespace EventUtil { }
namespace TitleMenu { }
namespace FRAME_STATS { }
