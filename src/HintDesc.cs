/// <summary>
/// A level hint; enemiesNeedtokilled is how many kills the hint waits for.
/// </summary>
[System.Serializable]
public class HintDesc {

	public int enemiesNeedtokilled;
}
