// Stand-in for the JsonFx.Json namespace (not served by NuGet): nothing in it is called, so the
// namespace alone, with one placeholder type so that `using JsonFx.Json;` resolves.
namespace JsonFx.Json
{
	internal class Placeholder
	{
	}
}
