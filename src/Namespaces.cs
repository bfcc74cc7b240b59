// Namespaces that src files import but that hold no type the game uses.

namespace PriraRen.Skeleton.Dependency
{
}

namespace PriraRen.Skeleton.Unity.Dependency
{
}

namespace PriraRen.Skeleton.Unity.MessageService
{
}

namespace IxvoVia.UI.Components
{
}

namespace UnityEngine.Events
{
}

namespace UnityEngine.Assertions
{
}

namespace UnityEngine.Purchasing
{
}

namespace FingersLite
{
}
