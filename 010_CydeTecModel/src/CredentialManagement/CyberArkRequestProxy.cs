using CyberArk.AIM.NetPasswordSDK.Exceptions;
using System;
using CyberArk.AIM.NetPasswordSDK;

namespace CydeTec.Model.CredentialManagement
{
    public interface ICyberArkRequestProxy
    {
        string Safe { set; }
        string Folder { set; }
        string Object { set; }
    }
    
    /// <summary>
    /// Plain holder for the vault lookup fields.
    /// </summary>
    public class CyberArkRequestProxy : ICyberArkRequestProxy
    {
        public string Safe { get; set; }

        public string Folder { get; set; }

        public string Object { get; set; }
    }
}
