// Namespaces that files of 014 import but that hold no type; declaring them here lets the imports
// resolve: Sellania.UncLib.Optimization.Numeric and .Core (Gui/VnaDataMath.cs; 002 holds no type
// in them), Vna.Data.Text (Gui/GuiVnaCovariance.cs), Sellania.UncLib.Statistics
// (Gui/GuiVnaPoint.cs) and Sellania.UncLib.LinProp.Calculus (Gui/GuiMaterialParamDataDialog.cs).
namespace Sellania.UncLib.Optimization.Numeric { }
namespace Sellania.UncLib.Optimization.Core { }
namespace Vna.Data.Text { }
namespace Sellania.UncLib.Statistics { }
namespace Sellania.UncLib.LinProp.Calculus { }
