/*
 * Three-value enum of form button sets, with None as the zero default.
 */
namespace PeldeRex.Frames
{
    public enum FormButtonEnum { None, Close, OKCancel }
}
