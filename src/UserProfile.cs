/// <summary>
/// Base of the stored player profiles that ProfileFactory handles.
/// </summary>
[System.Serializable]
public class UserProfile
{
}
