namespace Siticone.Desktop.UI.WinForms
{
    /// <summary>
    /// The credit card providers that SiticoneCreditCardValidationTool checks a number against.
    /// </summary>
    public enum CardTypes
    {
        Discover,
        Visa,
        Mastercard,
        AmericanExpress,
        JCB,
        DinersClub
    }
}
