/// <summary>
/// Carries an account check's result code, plus session and server details on success or error text
/// otherwise.
/// </summary>
public class UsrPasswordJsonRet
{
    public UsrPasswordJsonRet() { }

    public int result { get; set; }
    public string sessionid { get; set; }
    public string serverip { get; set; }
    public int serverport { get; set; }
    public string serverstatus { get; set; }
    public string error { get; set; }
}
