/// <summary>
/// A person brought into a scene: its health, and its inventory, whose consumables it uses.
/// </summary>
public class Character : IItemInteractor
{
    public const float MaxHealth = 100;

    public readonly Person person;

    public Character(Person person)
    {
        this.person = person;
        Health = MaxHealth;
        Inventory.Interactor = this;
    }

    public float Health { get; set; }

    public ItemStorage Inventory
    {
        get { return person.inventory; }
    }

    /// <summary>
    /// Experience gained outside a fight goes to the person.
    /// </summary>
    public void GainFreeExperience(float amount)
    {
        person.experience += amount;
    }

    /// <summary>
    /// A consumable gives its health back, up to the maximum.
    /// </summary>
    public void Consume(IConsumable item)
    {
        var context = (ConsumableItemContext)((Item)item).Context;
        Health = System.Math.Min(MaxHealth, Health + context.health);
    }
}
