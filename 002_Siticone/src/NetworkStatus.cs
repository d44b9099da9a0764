/*
 * Reports whether Windows considers the machine connected, by calling WinINet's
 * InternetGetConnectedState and discarding the connection flags it returns.
 */
using System.Runtime.InteropServices;

internal sealed class NetworkStatus
{
	[DllImport("wininet.dll", EntryPoint = "InternetGetConnectedState")]
	private static extern bool InternetGetConnectedState(out int flags, int reserved);

	public static bool IsConnected
	{
		get
		{
			int flags;
			return NetworkStatus.InternetGetConnectedState(out flags, 0);
		}
	}
}
