/// <summary>
/// A base stat of a template and how much one level adds to it, from minPerLevel to maxPerLevel.
/// </summary>
[System.Serializable]
public class TemplateStat {
    public int statId;
    public int minPerLevel;
    public int maxPerLevel;
}
