/// <summary>
/// One wanted boss: its name, its boss id and whether it has been killed.
/// </summary>
public class WantedData
{
    public string name;
    public int bossId;
    public bool killed;
}
