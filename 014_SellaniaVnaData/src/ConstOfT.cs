/*
 * Holds two static values of real type T, converted from doubles at type initialization and
 * replaceable through setters; each closed T keeps its own separate copy.
 */
namespace Sellania.Vna.Data
{
  using Sellania.UncLib.Core;
  using Sellania.UncLib.Core.Interface;

  public static class Const<T>
    where T : IRealNumber<T>, new()
  {
    private static T _ur = Convert.ToReal<T>(1);

    public static T ur
    {
      get { return _ur; }
      set { _ur = value; }
    }

    private static T _Er = Convert.ToReal<T>(1.000649);

    public static T Er
    {
      get { return _Er; }
      set { _Er = value; }
    }
  }
}
