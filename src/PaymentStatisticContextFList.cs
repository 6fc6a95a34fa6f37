using System;

/// <summary>
/// The payment kinds of the statistics.
/// </summary>
[Serializable]
public class PaymentStatisticContextFList : FList<PaymentStatisticContext>
{
}
