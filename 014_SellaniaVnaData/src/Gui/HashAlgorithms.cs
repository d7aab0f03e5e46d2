/*
 * Lists the hash algorithms that can be chosen: MD5, SHA1 and SHA256.
 */
namespace Sellania.Vna.Data.Gui
{
	public enum HashAlgorithms { MD5, SHA1, SHA256 }
}
