using System.Runtime.InteropServices;

internal sealed class NetworkStatus
{
	[DllImport("wininet.dll", EntryPoint = "InternetGetConnectedState")]
	private static extern bool InternetGetConnectedState(out int p0, int p1);

	public static bool IsConnected
	{
		get
		{
			int a;
			return NetworkStatus.InternetGetConnectedState(out a, 0);
		}
	}
}
