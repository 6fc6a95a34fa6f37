/// <summary>
/// A deal about an item, at a price.
/// </summary>
public class Transaction : ITransaction
{
    public Transaction(object subject, float price)
    {
        Subject = subject;
        Price = price;
    }

    public object Subject { get; private set; }
    public float Price { get; private set; }
}
