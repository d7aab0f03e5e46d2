using Sellania.UncLib.Core.Interface;

namespace Sellania.Vna.Data.Gui
{
	/// <summary>
	/// Function call to check VNA data prior to storing it into a CMC XML document.
	/// </summary>
	/// <typeparam name="T"></typeparam>
	/// <param name="a"></param>
	/// <param name="re_check"></param>
	/// <param name="im_check"></param>
	/// <param name="m_check"></param>
	/// <param name="p_check"></param>
	/// <returns></returns>
	public delegate bool TableCheckCmcDelegate<T>(VnaData<T> a, out bool[,] re_check, out bool[,] im_check, out bool[,] m_check, out bool[,] p_check) where T : IRealNumber<T>, new();
}
