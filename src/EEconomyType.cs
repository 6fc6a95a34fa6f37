/// <summary>
/// The kinds of a town's economy.
/// </summary>
public enum EEconomyType
{
    Small_1,
    Small_2,
    Middle_1,
    Middle_2,
    Middle_3,
    Large_1,
    Large_2,
    Large_3,
    NPC_Civilian,
    NPC_Natives,
    NPC_Bandit,
    NPC_Union,
    NPC_Confederate
}
