/// <summary>
/// Why a round ended; GameManager.EndRound picks the end reason text and effects by it.
/// </summary>
public enum RoundEndReasons { Wrecked, TimeOver }
