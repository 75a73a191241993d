/// <summary>
/// Progress for one level. ToSaveString writes Locked, Stars, HightScore and Background, each
/// followed by a comma, and leaves out Level and Name.
/// </summary>
[System.Serializable]
public class Player {
	public bool Locked = true;
	public int Level;
	public string Name;
	public int Stars;
	public int HightScore;
	public int Background;

	public string ToSaveString() {
		string re = Locked + "," + Stars + "," + HightScore + "," + Background + "," ;
		return re;
	}
}
