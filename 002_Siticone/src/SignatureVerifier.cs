/*
 * Checks that a file in the application's startup folder carries a valid code-signing signature
 * from a signer with an expected name. IsSignedBy extracts the signing certificate and builds its
 * chain under the code-signing policy with online revocation checks. It then has WinVerifyTrust
 * check the signature against the file's contents and finally compares the subject's simple name.
 * Each failed check returns false.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

internal sealed class SignatureVerifier
{
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	private struct WINTRUST_FILE_INFO
	{
		public int cbStruct;
		public string pcwszFilePath;
		public IntPtr hFile;
		public IntPtr pgKnownSubject;
	}

	[StructLayout(LayoutKind.Sequential)]
	private struct WINTRUST_DATA
	{
		public int cbStruct;
		public IntPtr pPolicyCallbackData;
		public IntPtr pSIPClientData;
		public int dwUIChoice;
		public int fdwRevocationChecks;
		public int dwUnionChoice;
		public IntPtr pFile;
		public int dwStateAction;
		public IntPtr hWVTStateData;
		public IntPtr pwszURLReference;
		public int dwProvFlags;
		public int dwUIContext;
	}

	[DllImport("wintrust.dll", EntryPoint = "WinVerifyTrust")]
	private static extern int WinVerifyTrust(IntPtr p0, ref Guid p1, ref WINTRUST_DATA p2);

	/// <summary>
	/// a is the expected signer name and b is a file name resolved against Application.StartupPath;
	/// if b is rooted, Path.Combine returns b itself.
	/// </summary>
	internal static bool IsSignedBy(string a, string b)
	{
		string path = Path.Combine(Application.StartupPath, b);
		if (!File.Exists(path))
		{
			return false;
		}
		X509Certificate2 certificate;
		try
		{
			certificate = new X509Certificate2(X509Certificate.CreateFromSignedFile(path).Handle);
		}
		catch (CryptographicException)
		{
			return false;
		}
		X509Chain chain = new X509Chain();
		chain.ChainPolicy.RevocationMode = X509RevocationMode.Online;
		// Expired certificates and an unknown revocation status do not fail the build, but a
		// certificate reported as revoked still does.
		chain.ChainPolicy.VerificationFlags = X509VerificationFlags.IgnoreNotTimeValid | X509VerificationFlags.IgnoreEndRevocationUnknown | X509VerificationFlags.IgnoreCertificateAuthorityRevocationUnknown;
		// Requires every certificate in the chain to be valid for code signing (the
		// id-kp-codeSigning extended key usage).
		chain.ChainPolicy.ApplicationPolicy.Add(new Oid("1.3.6.1.5.5.7.3.3"));
		if (!chain.Build(certificate))
		{
			return false;
		}
		// The chain says nothing of the file's contents: WinVerifyTrust checks the signature's hash against them
		// (WINTRUST_ACTION_GENERIC_VERIFY_V2, no UI, a file).
		WINTRUST_FILE_INFO file = new WINTRUST_FILE_INFO { cbStruct = Marshal.SizeOf(typeof(WINTRUST_FILE_INFO)), pcwszFilePath = path };
		// pFile points to unmanaged memory holding a marshaled copy of the file info, which is
		// released after the call.
		WINTRUST_DATA data = new WINTRUST_DATA { cbStruct = Marshal.SizeOf(typeof(WINTRUST_DATA)), dwUIChoice = 2, dwUnionChoice = 1, pFile = Marshal.AllocHGlobal(file.cbStruct) };
		Marshal.StructureToPtr(file, data.pFile, false);
		Guid action = new Guid("00AAC56B-CD44-11d0-8CC2-00C04FC295EE");
		int trust = WinVerifyTrust(IntPtr.Zero, ref action, ref data);
		// Frees the unmanaged copy of the path string inside the block; it must run before
		// FreeHGlobal releases the block that holds that pointer.
		Marshal.DestroyStructure(data.pFile, typeof(WINTRUST_FILE_INFO));
		Marshal.FreeHGlobal(data.pFile);
		// Only zero means the signature verified; any other return code rejects the file.
		if (trust != 0)
		{
			return false;
		}
		// Compares the subject's simple name (false selects subject, not issuer) with a, using an
		// ordinal, case-sensitive comparison.
		return certificate.GetNameInfo(X509NameType.SimpleName, false) == a;
	}
}
