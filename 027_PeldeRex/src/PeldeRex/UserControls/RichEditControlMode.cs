/*
 * Six rich edit modes: edit, view and template, each for email and letter.
 */
namespace PeldeRex.UserControls
{
    public enum RichEditControlMode
    {
        EMailEdit,
        EMailView,
        EMailTemplate,
        LetterEdit,
        LetterView,
        LetterTemplate
    }
}
