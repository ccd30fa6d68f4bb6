// Stand-in for Simple.OData.Client's ODataExpression: turns a LINQ predicate into an OData V4 $filter.
using System;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;

namespace Simple.OData.Client
{
    public class ODataExpression
    {
        private readonly Expression _expression;

        public ODataExpression(Expression expression)
        {
            _expression = expression;
        }

        internal string Format()
        {
            return Format(_expression is LambdaExpression lambda ? lambda.Body : _expression, 0);
        }

        // Precedence: or 1, and 2, eq/ne 3, gt/ge/lt/le 4; a child of lower precedence than its parent gets parentheses.
        private static string Format(Expression e, int parentPrecedence)
        {
            if (!HasParameter(e))
                return FormatLiteral(Expression.Lambda(e).Compile().DynamicInvoke());

            switch (e.NodeType)
            {
                case ExpressionType.OrElse: return Binary((BinaryExpression)e, "or", 1, parentPrecedence);
                case ExpressionType.AndAlso: return Binary((BinaryExpression)e, "and", 2, parentPrecedence);
                case ExpressionType.Equal: return Binary((BinaryExpression)e, "eq", 3, parentPrecedence);
                case ExpressionType.NotEqual: return Binary((BinaryExpression)e, "ne", 3, parentPrecedence);
                case ExpressionType.GreaterThan: return Binary((BinaryExpression)e, "gt", 4, parentPrecedence);
                case ExpressionType.GreaterThanOrEqual: return Binary((BinaryExpression)e, "ge", 4, parentPrecedence);
                case ExpressionType.LessThan: return Binary((BinaryExpression)e, "lt", 4, parentPrecedence);
                case ExpressionType.LessThanOrEqual: return Binary((BinaryExpression)e, "le", 4, parentPrecedence);
                case ExpressionType.Not: return "not " + Format(((UnaryExpression)e).Operand, 5);
                case ExpressionType.Convert:
                case ExpressionType.ConvertChecked:
                case ExpressionType.Quote:
                    return Format(((UnaryExpression)e).Operand, parentPrecedence);
                case ExpressionType.Parameter:
                    return "";
                case ExpressionType.MemberAccess:
                    var member = (MemberExpression)e;
                    var owner = Format(member.Expression, 5);
                    return owner.Length == 0 ? member.Member.Name : owner + "/" + member.Member.Name;
                case ExpressionType.Call:
                    var call = (MethodCallExpression)e;
                    // Only argument-free string methods become OData functions here
                    // (x.Name.ToLower() gives tolower(Name)); calls with arguments such as
                    // Contains or StartsWith, and arithmetic, fall through to the exception below,
                    // whereas Simple.OData.Client translates them.
                    if (call.Method.DeclaringType == typeof(string) && call.Arguments.Count == 0)
                        return call.Method.Name.ToLowerInvariant() + "(" + Format(call.Object, 0) + ")";
                    break;
            }
            throw new NotSupportedException("Not supported in an OData filter: " + e);
        }

        private static string Binary(BinaryExpression e, string op, int precedence, int parentPrecedence)
        {
            var text = Format(e.Left, precedence) + " " + op + " " + Format(e.Right, precedence + 1);
            return precedence < parentPrecedence ? "(" + text + ")" : text;
        }

        private static bool HasParameter(Expression e)
        {
            var finder = new ParameterFinder();
            finder.Visit(e);
            return finder.Found;
        }

        internal static string FormatLiteral(object value)
        {
            switch (value)
            {
                case null: return "null";
                case string s: return "'" + s.Replace("'", "''") + "'";
                case bool b: return b ? "true" : "false";
                case DateTime d: return new DateTimeOffset(d).ToString("yyyy-MM-dd'T'HH:mm:ss.FFFFFFFzzz", CultureInfo.InvariantCulture);
                case DateTimeOffset o: return o.ToString("yyyy-MM-dd'T'HH:mm:ss.FFFFFFFzzz", CultureInfo.InvariantCulture);
                case Guid g: return g.ToString();
                case Enum en: return Convert.ToInt64(en).ToString(CultureInfo.InvariantCulture);
                case double dbl: return dbl.ToString("R", CultureInfo.InvariantCulture);
                case float f: return f.ToString("R", CultureInfo.InvariantCulture);
                default: return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }

        private class ParameterFinder : ExpressionVisitor
        {
            public bool Found;

            protected override Expression VisitParameter(ParameterExpression node)
            {
                Found = true;
                return node;
            }
        }
    }
}
