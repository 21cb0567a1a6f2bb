using System;using System.Collections.Generic;using System.Text;
namespace ZenteVan.Domain.Entitlements;
/// <summary>Outcome of a trial start request, reporting whether a trial began, a message and the trial length in days.</summary>
public sealed record TrialStartResult(bool Started,string Message,int? TrialDays);
