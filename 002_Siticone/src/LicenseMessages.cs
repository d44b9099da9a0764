/// <summary>
/// Holds fixed user-facing text for license activation and deactivation outcomes, grouped into
/// three nested classes: standard activation, premium activation and deactivation. Each field is a
/// two-element string array whose first element is a short heading and whose second is a longer
/// explanatory sentence, so callers read index 0 and index 1 as a pair. Every field is filled by
/// its class's static constructor, which runs before any static field of that class is first read,
/// so callers never see an unassigned field. The premium and standard sets share field names, so a
/// caller can choose a set and then read the same field for a given outcome.
/// </summary>
internal sealed class LicenseMessages
{
	/// <summary>
	/// Covers eight outcomes for standard activation, with field names that match
	/// PremiumActivationErrors one to one.
	/// </summary>
	internal sealed class ActivationErrors
	{
		/// <summary>
		/// Like every field here, the reference is static and not readonly, so assigning it or
		/// writing to its elements changes the text for every later reader in the process.
		/// </summary>
		internal static string[] LicenseBlocked;

		internal static string[] LicenseInvalid;

		internal static string[] MaximumActivationsReached;

		internal static string[] LicenseNotFound;

		internal static string[] ServerError;

		internal static string[] NoInternetConnection;

		internal static string[] ServerNotFound;

		internal static string[] Timeout;

		/// <summary>
		/// Fields are assigned in a different order from their declarations, which has no effect
		/// because no assignment reads another field.
		/// </summary>
		static ActivationErrors()
		{
			LicenseBlocked = new string[2]
			{
				"License Is Blocked",
				"Your license key is blocked and you cannot proceed with activation. If you think that this is an error please contact us for assistance."
			};
			LicenseInvalid = new string[2]
			{
				"License Is Invalid",
				"Your license key is invalid. Please verify your key for accuracy and refer to the email you received when you purchased the license key."
			};
			MaximumActivationsReached = new string[2]
			{
				"Activation Maximum Reached",
				"You have reached your license key activation maximum. If you think that this is an error, please contact us for immediate assistance."
			};
			NoInternetConnection = new string[2]
			{
				"No Internet Connection",
				"It looks like you are not connected to the internet. Please verify that you have a stable and working internet connection and try again."
			};
			LicenseNotFound = new string[2]
			{
				"License Not Found",
				"The licensing server cannot find your license key. Please verify that you have provided an accurate license key. Refer to the email you received."
			};
			ServerError = new string[2]
			{
				"Activation Server Error",
				"The activation server has encountered an error. Please verify that you have stable internet connection or contact us for immediate assistance."
			};
			// The heading differs from ServerError's, and the message carries a quoted code for
			// the user to report.
			ServerNotFound = new string[2]
			{
				"Action Server Error",
				"The activation server has encountered an error. Please ensure your internet is stable. If not resolved, contact us with this code '404_Not_Found'."
			};
			Timeout = new string[2]
			{
				"Activation Timeout",
				"Your activation window period has timed out. Please verify that your internet connection is stable and working to activate your license key."
			};
		}
	}

	/// <summary>
	/// Covers the same eight outcomes as ActivationErrors with separately worded text, so editing
	/// one set leaves the other unchanged.
	/// </summary>
	internal sealed class PremiumActivationErrors
	{
		internal static string[] LicenseBlocked;

		internal static string[] LicenseInvalid;

		internal static string[] MaximumActivationsReached;

		internal static string[] LicenseNotFound;

		internal static string[] ServerError;

		internal static string[] NoInternetConnection;

		internal static string[] ServerNotFound;

		internal static string[] Timeout;

		/// <summary>
		/// Any field added to this class must also be assigned here, or it stays null.
		/// </summary>
		static PremiumActivationErrors()
		{
			LicenseBlocked = new string[2]
			{
				"License Key Blocked",
				"Your license key has been blocked. Please contact us for assistance or report tous if you think that this is an error."
			};
			ServerError = new string[2]
			{
				"Activation Server Error",
				"The activation server has responded with an activation error. Please ensure you have stable connection and try again."
			};
			NoInternetConnection = new string[2]
			{
				"No Internet Connection",
				"It looks like you are not connected to the internet. Please connect to the internet and activate your premium license key."
			};
			ServerNotFound = new string[2]
			{
				"Activation Server Error",
				"The activation server has responded with a 404 Not Found error. Please report this error to us and quote '404_Not_Found_Error'."
			};
			MaximumActivationsReached = new string[2]
			{
				"Maximum Activation Reached",
				"You have reached the maximum number of allowed activations. If you think that this is an error, please contact us."
			};
			LicenseInvalid = new string[2]
			{
				"Invalid License Key",
				"The license key is invalid. Please verify that you have entered a correct license key. You may refer to the email you received."
			};
			LicenseNotFound = new string[2]
			{
				"License Not Found",
				"The license key cannot be found. Please verify your license key for accuracy and refer to the email you received on purchase."
			};
			Timeout = new string[2]
			{
				"Activation Timeout",
				"Your activation window has timed out. Please ensure that you have stable internet connection and activate your license key."
			};
		}
	}

	/// <summary>
	/// Only five outcomes exist for deactivation, with no blocked, invalid, not-found or
	/// maximum-activation entries, so a caller cannot look those up in this class.
	/// </summary>
	internal sealed class DeactivationErrors
	{
		internal static string[] DeactivationFailed;

		internal static string[] ServerError;

		internal static string[] NoInternetConnection;

		internal static string[] ServerNotFound;

		internal static string[] Timeout;

		/// <summary>
		/// Assigns all five fields once, on first use of the class.
		/// </summary>
		static DeactivationErrors()
		{
			DeactivationFailed = new string[2]
			{
				"Deactivation Failed",
				"Your license key activation request has failed. Please verify that you have provided a correct license key and try again..."
			};
			ServerError = new string[2]
			{
				"Deactivation Server Error",
				"Your have encountered a DNS server issue. Please ensure that you have full internet access and try again or contact us for help."
			};
			ServerNotFound = new string[2]
			{
				"404 Not Found Error",
				"Activation server could not be found. Please report to us with this error code '404_Server_Not_Found' for help with your activation."
			};
			Timeout = new string[2]
			{
				"Deactivation Request Timeout",
				"Your activation window period has timed out. Please retry your activation and ensure that your internet connection is stable."
			};
			NoInternetConnection = new string[2]
			{
				"No Internet Connection",
				"It looks like you do not have internet access or your connection is too weak. Please verify that you have full internet access."
			};
		}
	}
}
