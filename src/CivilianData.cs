/// <summary>
/// Serializable so Unity can store it, though it declares no fields.
/// </summary>
[System.Serializable]
public class CivilianData {
}
