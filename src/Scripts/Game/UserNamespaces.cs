// The game's own namespaces that DebugController (and DebugMethodButton, CharacterMoveCustom, eSeNameExtension)
// name in a using line; nothing of them is used.
namespace UserFormula { }
namespace UserMap { }
namespace UserEvent { }
