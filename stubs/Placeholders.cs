// Empty placeholders: these namespaces appear only in using lines of MenuManager_New.
namespace UnityEngine.Advertisements { public class Placeholder { } }
namespace UnityEngine.EventSystems { public class Placeholder { } }
namespace GUIAnimator { public class Placeholder { } }
