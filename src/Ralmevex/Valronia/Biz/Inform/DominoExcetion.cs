namespace Ralmevex.Valronia.Biz.Inform
{
    /// <summary>
    /// Categories of HTTP connection failures that are reported to the caller.
    /// </summary>
    public enum DominoExcetion
    {
        NotFond = 0,            //Unable to connect the server
        TimeOut = 1,            //Timeout
        ProxyPort = 2,          //Registered Port except of No.80
        ProxyUserInfo = 3,      //Unable to ident the Proxy with this user
        SSLException = 4,       //SSL exception
        UnKnowException = 5     //Unknow exception
    }
}
