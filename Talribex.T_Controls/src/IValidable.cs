namespace Talribex.T_Controls
{
    /// <summary>
    /// A control whose content can be valid or not; see Utility.CheckControlsValidation.
    /// </summary>
    public interface IValidable
    {
        bool IsValid { get; }
    }
}
