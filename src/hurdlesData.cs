/// <summary>
/// Serializable class that Unity can store, though it declares no fields.
/// </summary>
[System.Serializable]
public class hurdlesData {
}
