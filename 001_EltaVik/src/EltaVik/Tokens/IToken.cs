namespace EltaVik.Tokens
{
    /// <summary>
    /// Interface for general classes
    /// </summary>
    public interface IToken
    {
        /// <summary>
        /// Carries a ShortContactInfoIntroduction shown with the token.
        /// </summary>
        ShortContactInfoIntroduction FloyOutInfo { get; set; }
        /// <summary>
        /// Value and description of the token, returned as an untyped object and a string.
        /// </summary>
        object GetValue();
        string GetDescription();
    }
}
