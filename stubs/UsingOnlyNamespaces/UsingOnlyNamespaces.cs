// Stand-ins for third-party packages whose namespaces src/ names only in a `using` line
// (UTAGE, Spine runtime, GDE GameDataEditor, NORNERIA ranking system): nothing of them is used.
namespace UTAGE { }
namespace Spine.Unity { }
namespace GameDataEditor { }
namespace NORNERIA.RankingSystem.Responces { }
