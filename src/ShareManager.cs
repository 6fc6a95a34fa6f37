using System;

/// <summary>
/// The shares of the railroad company: the item type of a share, and who holds the rival's.
/// </summary>
[Serializable]
public class ShareManager
{
    public QuestItemRef ShareItem = new QuestItemRef();
    public int enemyShareHolderUID = -1;

    public Person EnemyShareHolder()
    {
        return Game.personPool.PersonById(enemyShareHolderUID);
    }
}
