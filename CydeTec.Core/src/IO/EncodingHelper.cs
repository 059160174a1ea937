using System;
using System.Collections.Generic;
using System.Text;

namespace CydeTec.Core.IO
{
    /// <summary>
    /// Helper class to handle mapping Oracle encodings to .NET.
    /// </summary>
    /// <remarks>
    /// Use a StreamReader with a mapped encoding to read streams expected in a specific format,
    /// especially where a Byte Order Mark is not present. For a good explanation see https://www.sitepoint.com/how-to-detect-the-character-encoding-of-a-text-file/.
    /// </remarks>
    public class EncodingHelper
    {
        // Mapping based on the following sources:
        // http://docs.oracle.com/cd/E12058_01/doc/doc.1014/e12020/supportfilecharsets.htm
        // https://msdn.microsoft.com/en-us/library/system.text.encoding.getencoding(v=vs.110).aspx
        // Wikipedia (https://en.wikipedia.org/wiki/Oracle_character_sets)
        // Start rows matching those from the link above so work is easier to verify.
        private static readonly Dictionary<int, string> EncodingLookup = new Dictionary<int, string>
        {
            // FileID Encoding Description
            { 1118, "windows-1251" }, // CL8MSWIN1251  Microsoft CL8 Encoding (8-bit Cyrillic MS Windows 3.1)
            { 1119, "koi8-r" }, // CL8KOI8R      RELCOM Internet Standard (8-bit Latin/Cyrillic)
            { 4003, "utf-16" }, // AL16UTF16     AL16UTF16 16-bit universal character set
            { 4009, "shift_jis" }, // JA16SJIS      Microsoft Windows Code Page 932 (JIS X 0208:1997)
            { 4010, "gb2312" }, // ZHS16GBK      GBK 16-bit Simplified Chinese
            { 4011, "ks_c_5601-1987" }, // KO16MSWIN949  Microsoft Windows Code Page 949 (Korean)
            { 4012, "big5" }, // ZHT16MSWIN950 Microsoft Windows Code Page 950 (Traditional Chinese)

            { 4013, "ibm852" }, // EE8MSWIN1250  Microsoft EE8 Encoding (8-bit E. European)
            { 4014, "EUC-JP" }, // JA16EUCTILDE  Back-converted EUC (IBM GL)
            { 4018, "windows-1255" }, // IW8MSWIN1255  Microsoft IW8 Encoding (8-bit Hebrew)
            { 4020, "DOS-720" }, // AR8MSWIN720   Microsoft AR8 Encoding (8-bit Arabic)
            { 4021, "windows-1256" }, // AR8MSWIN1256  Microsoft AR8 Encoding (8-bit Arabic MS Windows)
            { 4023, "iso-2022-jp" }, // JA16VSE       JIS X 0208:1978 convert support, with the NEC extension and the NEC selection IBM extension support. This character set supports the backslash character.
            { 4024, "windows-1250" }, // EE8MSWIN1250  Microsoft EE8 Encoding (8-bit E. European MS Windows Latin 2)
            { 4025, "utf-8" }, // AL32UTF8      UTF-8 Unicode 3.0 UCS Transformation Format 8 (Character mode)

            { 4058, "ASMO-708" }, // AR8ASMO8X     Arabic (ASMO 449+, BCON V4)
            { 4059, "DOS-720" }, // AR8ADOS720    Arabic (Arabic PC Gold, Arabic DOS BM)
            { 4060, "iso-8859-6" }, // AR8ISO8859P6  Arabic (ISO 8859-6)
            { 4061, "x-mac-arabic" }, // AR8MACASCII   ASCII subset with Arabic (Macintosh roman)
            { 4062, "iso-8859-4" }, // BL8ISO8859P4  Baltic (ISO 8859-4)
            { 4063, "windows-1257" }, // BL8MSWIN1257  Microsoft BL8 Encoding (8-bit MS Windows Baltic)
            { 4064, "ibm852" }, // EE8PC852      East European (DOS, Codepage 852)
            { 4065, "iso-8859-2" }, // EE8ISO8859P2  East European (ISO 8859-2)
            { 4066, "x-mac-ce" }, // EE8MACCE      EE8MACCE
            { 4067, "windows-1250" }, // EE8MACCROATIANS CL8MACCROATIAN EE8MACCROATIAN
            { 4068, "gb2312" }, // ZHS16CGB231280 China (PRC GB2312-80)
            { 4069, "big5" }, // ZHT16BIG5     Taiwan (Big-5)
            { 4070, "IBM855" }, // CL8ISO8859P5  Cyrillic (ISO 8859-5)

            { 4071, "iso-8859-5" }, // CL8ISO8859P5  Cyrillic (ISO 8859-5)
            { 4072, "koi8-r" }, // CL8KOI8R      Cyrillic (KOI8-R)
            { 4073, "x-mac-cyrillic" }, // CL8MACCYRILLICS Cyrillic (Macintosh)
            { 4074, "windows-1251" }, // CL8MSWIN1251  Cyrillic (MS Windows 3.1)
            { 4075, "iso-8859-7" }, // EL8ISO8859P7  Greek (ISO 8859-7)
            { 4076, "x-mac-greek" }, // EL8MACGREEK   Greek (Macintosh)
            { 4077, "windows-1253" }, // EL8MSWIN1253  Greek (MS Windows 3.1)
            { 4078, "DOS-862" }, // IW8ADOS862    Hebrew (Hebrew PC BM, Rim DOS BM, Hebrew DOS-862M)
            { 4079, "iso-8859-8" }, // IW8ISO8859P8  Hebrew (ISO 8859-8)
            { 4080, "x-mac-japanese" }, // JA16MACSJIS   Japanese (Mac extended Shift-JIS)

            { 4082, "Johab" }, // KO16TSTSET    Korean (Test)
            { 4083, "ks_c_5601-1987" }, // KO16KSC5601   Korean (KS C 5601)
            { 4084, "cp866" }, // CL8PC866TRK   Turkmen (Multinational Cyrillic, DOS Codepage 866 Variant)
            { 4085, "windows-874" }, // TH8TISASCII   Thai (MS Windows 3.1)
            { 4086, "ibm857" }, // TR8PC857      Turkish (DOS, Codepage 857)
            { 4087, "iso-8859-9" }, // TR8ISO8859P9  Turkish (ISO 8859-9)
            { 4088, "x-mac-turkish" }, // TR8MACTURKISHS ASCII subset with Turkish
            { 4089, "windows-1254" }, // TR8MSWIN1254  Turkish (MS Windows 3.1)
            { 4090, "windows-1258" }, // VN8MSWIN1258  Vietnamese (MS Windows CP1258)
            { 4091, "iso-8859-1" }, // WE8ISO8859P1  West European (ISO 8859-1)

            { 4092, "macintosh" }, // WE8MACROMAN8S USA/Latin American (Macintosh Roman 8)
            { 4093, "windows-1252" }, // WE8MSWIN1252  West European (MS Windows 3.1 Latin 1)
            
            // Start of character set aliases
            { 1109, "windows-1250" }, // Alias for: EE8MSWIN1250  Microsoft EE8 Encoding (8-bit E. European MS Windows Latin 2)
            { 1110, "shift_jis" }, // Alias for: JA16SJIS      Microsoft Windows Code Page 932 (JIS X 0208:1997)
            { 1111, "EUC-JP" }, // Alias for: JA16EUC       EUC 24-bit Japanese
            { 1112, "big5" }, // Alias for: ZHT16MSWIN950 Microsoft Windows Code Page 950 (Traditional Chinese)
            { 1114, "gb2312" }, // Alias for: ZHS16GBK      GBK 16-bit Simplified Chinese
            { 1115, "ks_c_5601-1987" }, // Alias for: KO16MSWIN949  Microsoft Windows Code Page 949 (Korean)
            { 1116, "windows-1251" }, // Alias for: CL8MSWIN1251  Cyrillic (MS Windows 3.1)
            { 1117, "koi8-r" }, // Alias for: CL8KOI8R      Cyrillic (KOI8-R)

            { 4094, "ASMO-708" }, // Alias for: AR8ASMO8X     Arabic (ASMO 449+, BCON V4)
            { 4095, "DOS-720" }, // Alias for: AR8ADOS720    Arabic (Arabic PC Gold, Arabic DOS BM)
            { 4096, "iso-8859-6" }, // Alias for: AR8ISO8859P6  Arabic (ISO 8859-6)
            { 4097, "x-mac-arabic" }, // Alias for: AR8MACASCII   ASCII subset with Arabic (Macintosh roman)
            { 4098, "windows-1256" }, // Alias for: AR8MSWIN1256  Microsoft AR8 Encoding (8-bit Arabic MS Windows)
            { 4099, "iso-8859-4" }, // Alias for: BL8ISO8859P4  Baltic (ISO 8859-4)
            { 4100, "windows-1257" }, // Alias for: BL8MSWIN1257  Microsoft BL8 Encoding (8-bit MS Windows Baltic)
            { 4101, "ibm852" }, // Alias for: EE8PC852      Microsoft EE8 Encoding (8-bit E. European)
            { 4102, "iso-8859-2" }, // Alias for: EE8ISO8859P2  East European (ISO 8859-2)
            { 4103, "x-mac-ce" }, // Alias for: EE8MACCE      EE8MACCE
            { 4104, "windows-1250" }, // Alias for: EE8MSWIN1250  Microsoft EE8 Encoding (8-bit E. European)
            { 4106, "gb2312" }, // Alias for: ZHS16CGB231280 China (PRC GB2312-80)
            { 4107, "big5" }, // Alias for: ZHT16BIG5     Taiwan (Big-S)
            { 4108, "IBM855" }, // Alias for: CL8ISO8859P5  Cyrillic (ISO 8859-5)

            { 4109, "iso-8859-5" }, // Alias for: CL8ISO8859P5  Cyrillic (ISO 8859-5)
            { 4110, "koi8-r" }, // Alias for: CL8KOI8R      Cyrillic (KOI8-R)
            { 4111, "x-mac-cyrillic" }, // Alias for: CL8MACCYRILLICS Cyrillic (Macintosh)
            { 4112, "windows-1251" }, // Alias for: CL8MSWIN1251  Microsoft CL8 Encoding (8-bit Cyrillic MS Windows 3.1)
            { 4113, "iso-8859-7" }, // Alias for: EL8ISO8859P7  Greek (ISO 8859-7)
            { 4114, "x-mac-greek" }, // Alias for: EL8MACGREEK   Greek (Macintosh)
            { 4115, "windows-1253" }, // Alias for: EL8MSWIN1253  Greek (MS Windows 3.1)
            { 4116, "DOS-862" }, // Alias for: IW8ADOS862    Hebrew (Hebrew PC BM, Rim DOS BM, Hebrew DOS-862M)
            { 4117, "iso-8859-8" }, // Alias for: IW8ISO8859P8  Hebrew (ISO 8859-8)
            { 4118, "windows-1255" }, // Alias for: IW8MSWIN1255  Microsoft IW8 Encoding (8-bit Hebrew)
            { 4119, "x-mac-japanese" }, // Alias for: JA16MACSJIS   Japanese (Mac extended Shift-JIS)

            { 4120, "shift_jis" }, // Alias for: JA16SJIS      Microsoft Windows Code Page 932 (JIS X 0208:1997)
            { 4121, "Johab" }, // Alias for: KO16TSTSET    Korean
            { 4122, "ks_c_5601-1987" }, // Alias for: KO16KSC5601   Korean (KS C 5601)
            { 4123, "cp866" }, // Alias for: CL8PC866TRK   Turkmen (Multinational Cyrillic, DOS Codepage 866 Variant)
            { 4124, "windows-874" }, // Alias for: TH8TISASCII   Thai (MS Windows 3.1)
            { 4125, "ibm857" }, // Alias for: TR8PC857      Turkish (DOS, Codepage 857)
            { 4126, "iso-8859-9" }, // Alias for: TR8ISO8859P9  Turkish (ISO 8859-9)
            { 4127, "x-mac-turkish" }, // Alias for: TR8MACTURKISHS ASCII subset with Turkish
            { 4128, "windows-1254" }, // Alias for: TR8MSWIN1254  Turkish (MS Windows 3.1)
            { 4129, "windows-1258" }, // Alias for: VN8MSWIN1258  Vietnamese (MS Windows CP1258)

            { 4130, "iso-8859-1" }, // Alias for: WE8ISO8859P1  West European (ISO 8859-1)
            { 4131, "macintosh" }, // Alias for: WE8MACROMAN8S USA/Latin American (Macintosh Roman 8)
            { 4132, "windows-1252" }, // Alias for: WE8MSWIN1252  Microsoft WE8 (MS Windows 3.1 Latin 1)
        };

        /// <summary>
        /// Returns the encoding mapped to a database character-set file id, or the supplied
        /// fallback when the id is unknown or the mapped name is not available on this runtime.
        /// Several ids share one encoding name because aliases map to the same target, so the
        /// reverse lookup from an encoding to a single id is not possible.
        /// </summary>
        public static Encoding MapOracleFileIdToEncoding(int fileId, Encoding fallbackEncoding)
        {
            // Unknown ids, including zero and negative values, never reach Encoding.GetEncoding
            // and simply yield the fallback, which may itself be null if the caller passed null.
            if (EncodingLookup.ContainsKey(fileId))
            {
                // Encoding.GetEncoding throws ArgumentException for names the platform does not
                // recognise, so a bad table entry degrades to the fallback instead of failing the
                // caller.
                try
                {
                    // Attempt to use an encoder for the mapped file ID,
                    // If that isn't mapped return the supplied fallback encoding.
                    return Encoding.GetEncoding(EncodingLookup[fileId]);
                }
                catch (ArgumentException)
                {
                    // If we've mapped the fileId to an encoding incorrectly, fall back to supplied encoding and deal with the exception later.
                    return fallbackEncoding;
                }
            }
            // Callers receive exactly the fallback instance they passed, with no copy or
            // validation.
            return fallbackEncoding;
        }
    }
}
