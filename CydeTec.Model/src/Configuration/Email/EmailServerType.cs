/*
 * Chooses SMTP or Exchange. The enum is byte-backed and has no member for zero.
 */
using CydeTec.Model.Data;

namespace CydeTec.Model.Configuration.Email
{
    public enum EmailServerType : byte
    {
        Smtp = 1,

        Exchange = 2
    }
}
