// Gui/VnaDataMath.cs imports these namespaces of the optimizer (002), which holds no type in
// them; declaring them here lets the import resolve.
namespace Sellania.UncLib.Optimization.Numeric { }
namespace Sellania.UncLib.Optimization.Core { }
