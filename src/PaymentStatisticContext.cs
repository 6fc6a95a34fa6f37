using System;

/// <summary>
/// How payments of one kind show in the statistics: their name.
/// </summary>
[Serializable]
public class PaymentStatisticContext
{
    public EPayment type;
    public string name;
}
