using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text.RegularExpressions;

namespace CydeTec.Core
{
    /// <summary>
    /// Argument checks that throw ArgumentException or ArgumentNullException carrying the caller's
    /// parameter name.
    /// </summary>
    public static class Guard
    {
        public static void ArgumentNull(this object value, string paramName)
        {
            if (value == null)
                throw new ArgumentNullException(paramName);
        }

        public static void ArgumentNullOrEmpty(this string value, string paramName)
        {
            // Checked first so that null gives ArgumentNullException and only an empty string
            // gives ArgumentException.
            ArgumentNull(value, paramName);
            if (string.IsNullOrEmpty(value))
                throw new ArgumentException(string.Format("The parameter {0} was null or empty", paramName), paramName);
        }

        public static void ArgumentNullOrEmpty<T>(this IEnumerable<T> value, string paramName)
        {
            ArgumentNull(value, paramName);
            // Any() starts enumerating, so a lazy sequence is run up to its first element.
            if (!value.Any())
                throw new ArgumentException(string.Format("The parameter {0} was null or empty", paramName), paramName);
        }

        public static void ArgumentEmpty(Guid value, string paramName)
        {
            if (value.Equals(Guid.Empty))
                throw new ArgumentException(string.Format("The parameter {0} was empty", paramName), paramName);
        }

        public static void ArgumentEmpty(string value, string paramName)
        {
            // Null passes here; only a zero-length string throws.
            if (value!= null && value.Length == 0)
                throw new ArgumentException(string.Format("The parameter {0} was empty", paramName), paramName);
        }

        public static void ArgumentEmpty(DateTime value, string paramName)
        {
            // DateTime.MinValue stands for "not set"; every other value passes.
            if (value == DateTime.MinValue)
                throw new ArgumentException("Date value must be set.", paramName);
        }

        public static void ArgumentUnacceptable<T>(this T value, T unacceptableValue, string paramName)
        {
            // Equals is called on value, so for a reference type value must not be null.
            if (value.Equals(unacceptableValue))
                throw new ArgumentException(string.Format("The parameter {0} cannot have the value {1}", paramName, unacceptableValue), paramName);
        }

        public static void ArgumentNotGreaterThanZero(this long value, string paramName)
        {
            if (value <= 0)
                throw new ArgumentException(string.Format("The parameter {0} must be greater than zero", paramName), paramName);
        }

        public static void ArgumentNotGreaterThanZero(this int value, string paramName)
        {
            if (value <= 0)
                throw new ArgumentException(string.Format("The parameter {0} must be greater than zero", paramName), paramName);
        }

        public static void ArgumentNotGreaterThanZero(short value, string paramName)
        {
            if (value <= 0)
                throw new ArgumentException(string.Format("The parameter {0} must be greater than zero", paramName), paramName);
        }

        public static void ArgumentNotCurrent(DateTime value, string paramName)
        {
            // Compared against midnight today, so any time today passes, including hours already
            // gone.
            if (value.ToLocalTime() < DateTime.Today)
                throw new ArgumentException("Date must be today or in the future.", paramName);
        }

        public static void ArgumentNotInFuture(DateTime value, string paramName, bool strict = false)
        {
            // Throws when value lies before now in UTC. Without strict there is one second of
            // slack: a value half a second in the past passes. value is compared as is, so it is
            // expected to be UTC.
            var targetDate = (strict ? DateTime.UtcNow : DateTime.UtcNow.AddSeconds(-1));

            if (value < targetDate)
                throw new ArgumentException(string.Format("Date must be in the future [{0} before {1}].", value, targetDate), paramName);
        }

        public static void ArgumentInFuture(DateTime value, string paramName, bool strict = false)
        {
            // Throws when value lies after now in UTC. Without strict a value up to one second
            // ahead passes.
            var targetDate = (strict ? DateTime.UtcNow : DateTime.UtcNow.AddSeconds(1));

            if (value > targetDate)
                throw new ArgumentException(string.Format("Date must be in the past [{0} after {1}].", value, targetDate), paramName);
        }

        public static void ArgumentNotUtcDate(this DateTime value, string paramName)
        {
            // MinValue and MaxValue pass whatever their Kind, as sentinel values.
            if (value.Kind != DateTimeKind.Utc && value != DateTime.MinValue && value != DateTime.MaxValue)
                throw new ArgumentException("Date must be a Utc Date.", paramName);
        }

        public static void ArgumentNotValidDateRange(DateTime startDate, DateTime endDate, string paramName)
        {
            // Equal dates pass. The message shows only the time of day of each date.
            if (endDate < startDate)
                throw new ArgumentException(string.Format("Start date ({0}) is after end date ({1})", startDate.ToShortTimeString(), endDate.ToShortTimeString()), paramName);
        }

        public static void ArgumentNegative(long value, string paramName)
        {
            if (value < 0)
                throw new ArgumentException(string.Format("The parameter {0} was less than zero", paramName), paramName);
        }

        public static void BothArgumentsNullOrEmpty(string value1, string value2, string paramName1, string paramName2)
        {
            // Passes when at least one is non-empty; the exception names only paramName1.
            if (string.IsNullOrEmpty(value1) && string.IsNullOrEmpty(value2))
            {
                throw new ArgumentException(string.Format("Parameters {0} and {1} were null or empty, one must be provided", paramName1, paramName2), paramName1);
            }
        }

        public static void BothArgumentsNull(object value1, object value2, string paramName1, string paramName2)
        {
            if (value1 == null && value2 == null)
            {
                throw new ArgumentException(string.Format("Parameters {0} and {1} were null, one must be provided", paramName1, paramName2), paramName1);
            }
        }

        public static void EitherOrArgumentsRequired(string value1, string value2, string paramName1, string paramName2)
        {
            // Together with the next check, exactly one of the two strings must be non-empty.
            BothArgumentsNullOrEmpty(value1, value2, paramName1, paramName2);

            if (!string.IsNullOrEmpty(value1) && !string.IsNullOrEmpty(value2))
            {
                throw new ArgumentException(string.Format("Both {0} and {1} Parameters were provided, only one should be specified.", paramName1, paramName2), paramName1);
            }
        }

        public static void EitherOrArgumentsRequired(int value1, int value2, string paramName1, string paramName2)
        {
            // A value counts as provided only when greater than zero; exactly one must be.
            if (value1 <= 0 && value2 <= 0)
            {
                throw new ArgumentException(string.Format("Neither {0} or {1} Parameters were provided, one must be specified.", paramName1, paramName2), paramName1);
            }

            if (value1 > 0 && value2 > 0)
            {
                throw new ArgumentException(string.Format("Both {0} and {1} Parameters were provided, only one should be specified.", paramName1, paramName2), paramName1);
            }
        }

        public static void EitherOrArgumentsRequired(object value1, object value2, string paramName1, string paramName2)
        {
            // Exactly one of the two must be non-null.
            if (value1 != null && value2 != null)
            {
                throw new ArgumentException(string.Format("Both {0} and {1} Parameters were provided, only one should be specified.", paramName1, paramName2), paramName1);
            }

            if (value1 == null && value2 == null)
            {
                throw new ArgumentException(string.Format("Neither {0} or {1} Parameters were provided, one must be specified.", paramName1, paramName2), paramName1);
            }
        }

        public static void BothOrNothingRequired(string value1, string value2, string paramName1, string paramName2)
        {
            // Passes when both are empty or both are non-empty.
            if ((string.IsNullOrEmpty(value1) && !string.IsNullOrEmpty(value2)) ||
                (string.IsNullOrEmpty(value2) && !string.IsNullOrEmpty(value1)))
            {
                throw new ArgumentException(string.Format("If {0} is provided then {1} must also be specified or vice versa.", paramName1, paramName2), paramName1);
            }
        }

        public static void BothOrNothingRequired(object value1, object value2, string paramName1, string paramName2)
        {
            if ((value1 != null && value2 == null) ||
                (value1 == null && value2 != null))
            {
                throw new ArgumentException(string.Format("If {0} is provided then {1} must also be specified or vice versa.", paramName1, paramName2), paramName1);
            }
        }

        public static void BothArgumentsNotAllowed(int value1, int value2, string paramName1, string paramName2)
        {
            // Zero or negative counts as absent, so both absent passes.
            if (value1 > 0 && value2 > 0)
            {
                throw new ArgumentException(string.Format("Both {0} and {1} Parameters were provided, only one should be specified.", paramName1, paramName2), paramName1);
            }
        }

        public static void ArgumentInvalidType<T>(object value, string paramName) where T : class
        {
            // GetType is called on value, so value must not be null.
            if (!typeof (T).IsAssignableFrom(value.GetType()))
                throw new ArgumentException("Parameter is of an invalid type", paramName);
        }

        public static void ArgumentNotNumericCsv(string csvValue, string paramName)
        {
            ArgumentNullOrEmpty(csvValue, paramName);

            // Each piece must parse as an int or a float in the current culture; an empty piece,
            // as in "1,,2", fails.
            var splitValue = csvValue.Split(new[] { ',' });

            if (splitValue.Length == 0)
                throw new ArgumentException("Parameter must contain CSV values.", paramName);

            foreach (var s in splitValue)
            {
                var intValue = 0;
                var floatValue = 0f;

                if (!Int32.TryParse(s, out intValue) && !Single.TryParse(s, out floatValue))
                    throw new ArgumentException("Parameter must contain only numeric CSV values.", paramName);
            }
        }

        /// <summary>
        /// Checks the specified function returns false, else throws invalid argument exception
        /// </summary>
        /// <example>
        /// <![CDATA[
        /// ArgumentIsNotAsExpected(() => A != B, "");
        /// ]]>
        /// </example>
        /// <param name="isTrue">The function that should be true</param>
        /// <param name="paramNames">The parameter names to use</param>
        public static void ArgumentIsNotAsExpected(Func<bool> isTrue, params string[] paramNames)
        {
            // Throws when the function returns true, so the function expresses the invalid case.
            // The exception's parameter name is the joined list, e.g. "start, end".
            if (isTrue())
                throw new ArgumentException("Parameters was not in valid form.", string.Join(", ", paramNames));
        }

        #region Additional Guard methods added to help reduce code duplication

        /// <summary>
        /// Validates that the parameter is not NULL.
        /// </summary>
        /// <exception cref="ArgumentNullException" public=">When <em>comparisonValue</em> is NULL.</exception>
        /// <typeparam name="T">The type of the reference parameter.</typeparam>
        /// <param name="reference">The reference to the parameter to check for NULL.</param>
        /// <param name="value">The value to test for NULL.</param>
        /// <example>
        /// <![CDATA[
        /// Guard.NotNull(() => param2, param2);
        /// ]]>
        /// </example>
        public static void NotNull<T>(Expression<Func<T>> reference, T value)
        {
            // The expression is inspected only to name the parameter when throwing.
            if (value == null)
                throw new ArgumentNullException(GetParameterName(reference), "Parameter cannot be null.");
        }

        /// <summary>
        /// Validates that the parameter specified is not either NULL or an empty string.
        /// </summary>
        /// <exception cref="ArgumentNullException" public="">When the parameter is NULL.</exception>
        /// <exception cref="ArgumentException" public="">When the parameter is an empty string.</exception>
        /// <param name="reference">The reference to the parameter to check for NULL.</param>
        /// <param name="value">The value to test for an empty string.</param>
        /// <example>
        /// <![CDATA[
        /// Guard.NotNullOrEmpty(() => param2, param2);
        /// ]]>
        /// </example>
        public static void NotNullOrEmpty(Expression<Func<string>> reference, string value)
        {
            NotNull(reference, value);
            // Reached only for non-null values, so null gives ArgumentNullException and "" gives
            // ArgumentException.
            if (value.Length == 0)
                throw new ArgumentException("Parameter cannot be empty.", GetParameterName(reference));
        }

        /// <summary>
        /// Validates that the parameter specified is greater than the specified value.
        /// </summary>
        /// <exception cref="ArgumentException" public="">When the <em>value</em> is less than or equal to the <em>comparisonValue</em>.</exception>
        /// <param name="reference">The reference to the value to test fro being greater than the specified value.</param>
        /// <param name="value">The value to check if it is greater than the specified amount.</param>
        /// <param name="comparisonValue">The value that the specified parameter is to be checked against.</param>
        /// <example>
        /// <![CDATA[
        /// Guard.GreaterThan(() => param2, param2, 10);
        /// ]]>
        /// </example>
        public static void GreaterThan(Expression<Func<long>> reference, long value, long comparisonValue)
        {
            NotNull(reference, value);
            // Equal values fail: value 10 against 10 throws.
            if (value <= comparisonValue)
                throw new ArgumentException(string.Format("Parameter must be greater than {0}.", comparisonValue), GetParameterName(reference));
        }

        /// <summary>
        /// Validates that the parameter specified is greater than or equal to the specified value.
        /// </summary>
        /// <exception cref="ArgumentException" public="">When the <em>value</em> is less than <em>comparisonValue</em>.</exception>
        /// <param name="reference">The reference to the value to test is greater than or equal to the specified value.</param>
        /// <param name="value">The value to check if it is greater than or equal to the specified amount.</param>
        /// <param name="comparisonValue">The value that the specified parameter is to be checked against.</param>
        /// <example>
        /// <![CDATA[
        /// Guard.GreaterThanOrEqualTo(() => param2, param2, 10);
        /// ]]>
        /// </example>
        public static void GreaterThanOrEqualTo(Expression<Func<long>> reference, long value, long comparisonValue)
        {
            NotNull(reference, value);
            // Equal values pass.
            if (value < comparisonValue)
                throw new ArgumentException(string.Format("Parameter must be greater than or equal to {0}.", comparisonValue), GetParameterName(reference));
        }

        /// <summary>
        /// Validates that the parameter specified is less than the specified value.
        /// </summary>
        /// <exception cref="ArgumentException" public="">When the <em>value</em> is greater than or equal to the <em>comparisonValue</em>.</exception>
        /// <param name="reference">The reference to the value to test fro being less than the specified value.</param>
        /// <param name="value">The value to check if it is less than the specified amount.</param>
        /// <param name="comparisonValue">The value that the specified parameter is to be checked against.</param>
        /// <example>
        /// <![CDATA[
        /// Guard.LessThan(() => param2, param2, 10);
        /// ]]>
        /// </example>
        public static void LessThan(Expression<Func<long>> reference, long value, long comparisonValue)
        {
            NotNull(reference, value);
            // Equal values fail.
            if (value >= comparisonValue)
                throw new ArgumentException(string.Format("Parameter must be less than {0}.", comparisonValue), GetParameterName(reference));
        }

        /// <summary>
        /// Validates that the parameter specified is less than or equal to the specified value.
        /// </summary>
        /// <exception cref="ArgumentException" public="">When the <em>value</em> is greater than the <em>comparisonValue</em>.</exception>
        /// <param name="reference">The reference to the value to test is less than or equal to the specified value.</param>
        /// <param name="value">The value to check if it is less than or equal to the specified amount.</param>
        /// <param name="comparisonValue">The value that the specified parameter is to be checked against.</param>
        /// <example>
        /// <![CDATA[
        /// Guard.LessThanOrEqualTo(() => param2, param2, 10);
        /// ]]>
        /// </example>
        public static void LessThanOrEqualTo(Expression<Func<long>> reference, long value, long comparisonValue)
        {
            NotNull(reference, value);
            // Equal values pass.
            if (value > comparisonValue)
                throw new ArgumentException(string.Format("Parameter must be less than or equal to {0}.", comparisonValue), GetParameterName(reference));
        }

        /// <summary>
        /// Validates that the parameter is not empty and has a non zero length.
        /// </summary>
        /// <exception cref="ArgumentNullException" public="">When the parameter has not been provided.</exception>
        /// <typeparam name="T">The type of the provided IEnumerable.</typeparam>
        /// <param name="reference">The reference to the parameter to check for the existance.</param>
        /// <param name="value">The value to test for an empty.</param>
        /// <example>
        /// <![CDATA[
        /// Guard.EnumerableNotNullOrEmpty(() => param2, param2);
        /// ]]>
        /// /// </example>
        public static void EnumerableNotNullOrEmpty<T>(Expression<Func<IEnumerable<T>>> reference, IEnumerable<T> value)
        {
            NotNull(reference, value);
            // An empty sequence gives ArgumentNullException, not ArgumentException.
            if (!value.Any())
                throw new ArgumentNullException(GetParameterName(reference), "Parameter cannot be empty.");
        }

        /// <summary>
        /// Accepts () =&gt; x, or a body wrapped in a Convert, which appears when an int parameter
        /// is passed as Expression&lt;Func&lt;long&gt;&gt;. For () =&gt; param the result is
        /// "param".
        /// </summary>
        private static string GetParameterName(Expression reference)
        {
            var lambda = reference as LambdaExpression;
            if (lambda == null)
                throw new ArgumentNullException("reference");

            MemberExpression memberExpression = null;
            if (lambda.Body.NodeType == ExpressionType.Convert)
            {
                memberExpression = ((UnaryExpression)lambda.Body).Operand as MemberExpression;
            }
            else if (lambda.Body.NodeType == ExpressionType.MemberAccess)
            {
                memberExpression = lambda.Body as MemberExpression;
            }

            // Any other body, such as a constant or a method call, throws.
            if (memberExpression == null)
                throw new ArgumentException("method");

            return memberExpression.Member.Name;
        }

        public static void ArgumentEmail(string value, string parameterName)
        {
            Guard.ArgumentNullOrEmpty(value, parameterName);

            if (!IsEmail(value))
            {
                throw new ArgumentException(string.Format("The parameter {0} is not a valid email address", parameterName), parameterName);
            }
        }

        private static bool IsEmail(string inputEmail)
        {
            //Regex with no suffixes
            string strRegex = @"^[A-Z0-9._%+-]+@[A-Z0-9.-]+\.[A-Z]{2,}$";
            Regex re = new Regex(strRegex, RegexOptions.IgnoreCase);

            return re.IsMatch(inputEmail);
        }

        public static void ArgumentRegex(string value, string pattern, string parameterName)
        {
            // Null or empty values pass; only non-empty values are matched.
            if (!string.IsNullOrEmpty(value))
            {
                if (!IsRegexMatch(value, pattern))
                {
                    throw new ArgumentException(@"The parameter " + parameterName + " does not match the Regex pattern '" + pattern + "'");
                }
            }
        }

        private static bool IsRegexMatch(string value, string pattern)
        {
            // Case-insensitive and unanchored unless the pattern anchors itself, so a match
            // anywhere in the value passes.
            Regex regex = new Regex(pattern, RegexOptions.IgnoreCase);

            return regex.IsMatch(value);
        }
        #endregion
    }
}
