/*
 * Carries the safe, folder and object that name a CyberArk secret to request, behind
 * ICyberArkRequestProxy.
 */
using System;
using CyberArk.AIM.NetPasswordSDK;

namespace CydeTec.Model.CredentialManagement
{
    public class CyberArkRequestProxy : ICyberArkRequestProxy
    {
        public string Safe { get; set; }

        public string Folder { get; set; }

        public string Object { get; set; }
    }
}
