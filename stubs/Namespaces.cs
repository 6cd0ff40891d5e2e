// Stand-in for parts of the engine and the kairo framework that the game imports but uses nothing
// from: the namespaces are declared empty so that the imports resolve.
namespace UnityEngine { }
namespace kairo.common.util { }
namespace kairo.unity.form { }
namespace kairo.unity.ui.control { }
namespace kairo.unity.datastructure { }
