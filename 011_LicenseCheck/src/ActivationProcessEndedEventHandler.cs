/*
 * Declares a delegate type for handlers that take a sender object and
 * ActivationProcessEndedEventArgs.
 */
namespace LicenseCheck;

public delegate void ActivationProcessEndedEventHandler(object sender, ActivationProcessEndedEventArgs e);
