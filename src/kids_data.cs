/// <summary>
/// Marked serializable for Unity, though it has no fields.
/// </summary>
[System.Serializable]
public class kids_data {
}
