/// <summary>
/// Permission bit flags: powers of two combine with OR; DEFAULT is zero.
/// </summary>
public class APPermissionConst {
	public static int DEFAULT;
	public static int GET_ACCOUNT = 1;
	public static int READ_PHONE_STATE = 2;
	public static int READ_EXTERNAL_STORAGE = 4; 
	public static int WRITE_EXTERNAL_STORAGE = 8;
}
