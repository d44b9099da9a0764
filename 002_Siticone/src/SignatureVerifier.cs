using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

internal sealed class SignatureVerifier
{
	internal static bool IsSignedBy(string a, string b)
	{
		string path = Path.Combine(Application.StartupPath, b);
		if (!File.Exists(path))
		{
			return false;
		}
		X509Certificate2 certificate = new X509Certificate2(X509Certificate.CreateFromSignedFile(path).Handle);
		X509Chain chain = new X509Chain();
		chain.ChainPolicy.RevocationMode = X509RevocationMode.Online;
		chain.ChainPolicy.VerificationFlags = X509VerificationFlags.IgnoreNotTimeValid | X509VerificationFlags.IgnoreEndRevocationUnknown | X509VerificationFlags.IgnoreCertificateAuthorityRevocationUnknown;
		chain.ChainPolicy.ApplicationPolicy.Add(new Oid("1.3.6.1.5.5.7.3.3"));
		if (!chain.Build(certificate))
		{
			return false;
		}
		return certificate.Subject.Contains(a);
	}
}
