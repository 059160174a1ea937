/*
 * Prints what the string helpers return for one text and one byte count, each taken from the
 * command line or a sample. Each line stands alone: masking the text three ways at 25%, byte and
 * time span formatters passed to string.Format as format providers, URI decoding, the name-part
 * and camel-case helpers, a brace serializer round trip and Base64.
 */
using System;
using CydeTec.Core.StringUtils;

namespace CydeTec.Examples
{
    /// <summary>
    /// StringUtils (005): masking, byte sizes, time spans, address decoding and brace serializing.
    /// <c>StringUtils [text [bytes]]</c> uses the given text and byte count instead of the samples.
    /// </summary>
    public static class StringUtilsExample
    {
        public static void Run(string[] args)
        {
            var text = args.Length > 0 ? args[0] : "1234567890";
            // long.Parse throws FormatException on a non-numeric second argument; the sample
            // 5242880 is 5 × 1,048,576.
            var bytes = args.Length > 1 ? long.Parse(args[1]) : 5242880L;

            Console.WriteLine("Mask \"{0}\" left 25%:   {1}", text, text.Mask(MaskingPart.Left, 25m));
            Console.WriteLine("Mask \"{0}\" middle 25%: {1}", text, text.Mask(MaskingPart.Middle, 25m));
            Console.WriteLine("Mask \"{0}\" right 25%:  {1}", text, text.Mask(MaskingPart.Right, 25m));
            // "auto" is the format string that string.Format hands to ByteFormatter.
            Console.WriteLine("{0} bytes: {1}", bytes, string.Format(new ByteFormatter(), "{0:auto}", bytes));
            Console.WriteLine("1 day 2 h 5 min: {0}", string.Format(new TimeSpanAccurateFormatter(), "{0}", new TimeSpan(1, 2, 5, 0)));
            Console.WriteLine("Same, as a summary: {0}", string.Format(new TimeSpanSummaryFormatter(), "{0}", new TimeSpan(1, 2, 5, 0)));
            Console.WriteLine("Decode file://srv/share/x.zip#in/a%20b.txt: {0}", new UriDecoder().FullDecode("file://srv/share/x.zip#in/a%20b.txt"));
            Console.WriteLine("Name part of dir/sub/file.txt: {0}", "dir/sub/file.txt".NamePart());
            Console.WriteLine("Camel case PageNumber12: {0}", "PageNumber12".FormatCamelCase());
            var serialized = BraceSerializer.Serialize("a", "b}c");
            // In the format string "}}" prints one "}"; the value "b}c" puts a brace inside an
            // item to test how Serialize escapes it.
            Console.WriteLine("Brace serialized (a, b}}c): {0} -> back: {1}", serialized, string.Join(" | ", BraceSerializer.Deserialize(serialized)));
            Console.WriteLine("Base64 of \"{0}\": {1}", text, Base64.Encode(text));
        }
    }
}
