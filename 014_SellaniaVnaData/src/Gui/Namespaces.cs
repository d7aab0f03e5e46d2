// Namespaces that the files of src/Gui import but that hold no type: Vna.Data.Text
// (GuiVnaCovariance.cs), Sellania.UncLib.Statistics (GuiVnaPoint.cs) and
// Sellania.UncLib.LinProp.Calculus (GuiMaterialParamDataDialog.cs). Declaring them lets the
// imports resolve.
namespace Vna.Data.Text { }
namespace Sellania.UncLib.Statistics { }
namespace Sellania.UncLib.LinProp.Calculus { }
