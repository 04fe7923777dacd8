/// <summary>
/// Codes of the game server's answers.
/// </summary>
public class ServerConstants {

	public enum ResponceStatusCodes { Success, Failed }
}
