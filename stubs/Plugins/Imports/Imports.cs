// Stands in for the namespaces the game only imports (Prime31, PixelCrushers.DialogueSystem, KittyClasses): nothing
// from them is used, but a `using` needs the namespace to exist, so each holds one internal placeholder type.
namespace Prime31
{
	internal static class Placeholder
	{
	}
}

namespace PixelCrushers.DialogueSystem
{
	internal static class Placeholder
	{
	}
}

namespace KittyClasses
{
	internal static class Placeholder
	{
	}
}
