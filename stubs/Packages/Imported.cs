// Stand-ins for two packages that the scripts import and never call: DOTween (DG.Tweening) and
// DoozyUI. Each namespace holds one empty type so that the imports resolve.
namespace DG.Tweening
{
	internal static class ImportedOnly { }
}

namespace DoozyUI
{
	internal static class ImportedOnly { }
}
