/// <summary>
/// Serializable container that carries one integer Language value between code and storage.
/// </summary>
[System.Serializable]
public class LanguageSave {
    public int Language;
}
