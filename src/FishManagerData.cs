/// <summary>
/// Serializable snapshot of the fish manager's six fish flags (grey, cranberry, gold, white,
/// purple, orange), each copied from the matching field on the manager in the constructor.
/// </summary>
[System.Serializable]
public class FishManagerData
{
    public bool isGreyFish;
    public bool isCranberryFish;
    public bool isGoldFish;
    public bool isWhiteFish;
    public bool isPurpleFish;
    public bool isOrangeFish;

    public FishManagerData(Manager_Fish fishManager)
    {
        isGreyFish = fishManager.isGreyFish;
        isCranberryFish = fishManager.isCranberryFish;
        isGoldFish = fishManager.isGoldFish;
        isWhiteFish = fishManager.isWhiteFish;
        isPurpleFish = fishManager.isPurpleFish;
        isOrangeFish = fishManager.isOrangeFish;
    }
}
