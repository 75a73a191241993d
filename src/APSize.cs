/// <summary>
/// Width and height fixed at construction, exposed only through two getters.
/// </summary>
public class APSize
{
	private int width;
	private int height;

	public APSize(int w, int h)
	{
		width = w;
		height = h;
	}

	public int getWidth()
	{
		return width;
	}

	public int getHeight()
	{
		return height;
	}
}
