/*
 * Runs several Model services one after another on sample values or command-line values. It checks
 * an IBAN and a card number with converters from a converter factory, matches a keyword rule built
 * from a DTO using RE2, and tests a daily schedule window at two times. It also scales chart axes
 * from an in-memory DataSet. The AutoMapper profile is registered before any builder runs. The RE2
 * matches are wrapped in a RegexMatchCollection whose enumerator the rule reads, so the
 * collection's fields must describe the same match set.
 */
using System;
using System.Data;
using System.Linq;
using AutoMapper;
using CydeTec.Model;
using CydeTec.Model.Dashboard.ChartAxis;
using CydeTec.Model.Dashboard.ChartData;
using CydeTec.Model.MetaData;
using CydeTec.Model.MetaData.Dto;
using CydeTec.Model.MetaData.ValueConverters;
using CydeTec.Model.Scheduling;
using CydeTec.Model.Services.Regex;

namespace CydeTec.Examples
{
    /// <summary>
    /// Model (010): checks an IBAN and a card number, runs a keyword rule built from its DTO over a
    /// text, checks a daily schedule window at two times and scales a volume chart axis.
    /// <c>Model [iban [card [text]]]</c> uses the given values instead of the samples.
    /// </summary>
    public static class ModelExample
    {
        public static void Run(string[] args)
        {
            // The samples contain spaces, lower case and dashes, so the normalised form printed
            // below can differ from the input.
            var iban = args.Length > 0 ? args[0] : "gb82 west 1234 5698 7654 32";
            var card = args.Length > 1 ? args[1] : "4111-1111 1111 1111";
            // The sample text contains "big-data", "Cloud" and "BD", which the keywords below are
            // matched against.
            var text = args.Length > 2 ? args[2] : "Our big-data platform moves to the Cloud; the BD team agrees.";

            // The library's caller registers the Model's AutoMapper profile once.
            Mapper.Initialize(cfg => cfg.AddProfile<AutoMapperModelProfile>());

            // The factory gets only the IBAN and card converters and an empty list of
            // national-identifier validators; Get asks for just those two data types.
            var converters = new ExtractionRuleValueConverterFactory(
                new IExtractionRuleValueConverter[] { new IbanExtractionRuleValueConverter(), new CreditCardExtractionRuleValueConverter() },
                new INationalIdentifierValidator[0]);
            var ibanConverter = converters.Get(RuleDataType.BankAccountIban);
            var cardConverter = converters.Get(RuleDataType.CreditCard);
            Console.WriteLine("IBAN \"{0}\": normalised {1}, valid: {2}", iban, ibanConverter.Normalize(iban), ibanConverter.IsValid(iban));
            Console.WriteLine("Card \"{0}\": normalised {1}, Luhn valid: {2}", card, cardConverter.Normalize(card), cardConverter.IsValid(card));

            // The cast relies on Type = KeywordClass producing a KeywordRule; any other result
            // throws InvalidCastException.
            var rule = (KeywordRule)MetaDataBuilder.BuildExtractionRule(new ExtractionRuleDto
            {
                Name = "Topics",
                Type = MetaDataBuilder.KeywordClass,
                DataType = RuleDataType.String,
                Keywords = new[]
                {
                    new KeywordDto { Term = "big data", Synonyms = new[] { new KeywordDto { Term = "BD", CaseSensitive = true } } },
                    new KeywordDto { Term = "cloud" }
                }
            });
            Console.WriteLine("Keyword rule expression: {0}", rule.Expression);
            // The rule's expression is compiled by RE2 with IgnoreCase and run once over the whole
            // text.
            var re2Matches = new Re2.Net.Regex(rule.Expression, Re2.Net.RegexOptions.IgnoreCase).Matches(text);
            // MatchCount and MatchEnumerator are both taken from the same RE2 result, and
            // RegexEngineType tells the collection which match set to read.
            var matches = new RegexMatchCollection
            {
                RegexEngineType = RegexEngineType.Re2,
                Re2Matches = re2Matches,
                MatchCount = re2Matches.Count,
                MatchEnumerator = re2Matches.GetEnumerator()
            };
            Console.WriteLine("{0} keyword match(es) in \"{1}\"", matches.MatchCount, text);
            // Each MoveNext advances the shared enumerator, so GetCurrentIndex,
            // GetExtractedValue(0) (the whole match) and GetNormalizedValue inside the loop all
            // read the current match.
            while (matches.MatchEnumerator.MoveNext())
            {
                Console.WriteLine("  at {0}: \"{1}\" -> keyword \"{2}\"", matches.GetCurrentIndex(), matches.GetExtractedValue(0), rule.GetNormalizedValue(matches));
            }

            // The window runs from 22:00 to 06:00 of the next day, so it crosses midnight, and it
            // repeats daily.
            var window = new ScheduleConstraintFactory().GetScheduleConstraint("Nightly backup",
                new DateTime(2020, 1, 1, 22, 0, 0, DateTimeKind.Utc), new DateTime(2020, 1, 2, 6, 0, 0, DateTimeKind.Utc), RepeatType.Daily, 1);
            // 23:00 lies inside the 22:00-06:00 span and 12:00 lies outside it; both times fall on
            // a later day than the window's start, so the result depends on the daily repeat.
            foreach (var time in new[] { new DateTime(2020, 1, 5, 23, 0, 0, DateTimeKind.Utc), new DateTime(2020, 1, 5, 12, 0, 0, DateTimeKind.Utc) })
            {
                Console.WriteLine("Daily window 22:00-06:00 UTC ({0}) active at {1:yyyy-MM-dd HH:mm}: {2}", window.Reason, time, window.IsActive(time));
            }

            // Chart data reads the axis maxima first, then one row per category.
            const long gib = 1024L * 1024 * 1024;
            // The data reader returns the tables in the order they were added, maxima first and
            // then rows, which is the order Read expects.
            var data = new DataSet();
            var maxima = data.Tables.Add("maxima");
            maxima.Columns.Add("Max1", typeof(long));
            maxima.Columns.Add("Max2", typeof(long));
            // The maxima are 3 * 1,073,741,824 = 3,221,225,472 and 1200.
            maxima.Rows.Add(3 * gib, 1200L);
            var rows = data.Tables.Add("rows");
            rows.Columns.Add("category", typeof(string));
            rows.Columns.Add("value1", typeof(long));
            rows.Columns.Add("value2", typeof(long));
            // The 2019 row holds 1.5 GiB = 1,610,612,736 and 700; the 2020 row holds the maximum
            // values.
            rows.Rows.Add("2019", 3 * gib / 2, 700L);
            rows.Rows.Add("2020", 3 * gib, 1200L);
            var chart = new ColumnAndLineChartData();
            // A volume visitor and a file-count visitor are passed in that order, alongside the
            // two value columns.
            chart.Read(data.CreateDataReader(), new IChartAxisVisitor[] { new VolumeChartAxisVisitor(), new FileCountChartAxisVisitor() });
            Console.WriteLine("Chart axes for a 3 GiB maximum: \"{0}\" and \"{1}\"", chart.YAxisTitle, chart.YAxis2Title);
            // Zip pairs categories with values by position and stops at the shorter list.
            foreach (var series in chart.Series.Cast<DashboardChartSeries>())
            {
                Console.WriteLine("  {0} ({1}, suffix \"{2}\"): {3}", series.Name, series.Type, series.Tooltip.ValueSuffix,
                    string.Join(", ", chart.Categories.Zip(series.Data, (c, v) => c + " = " + v)));
            }
        }
    }
}
