// Part of the FreeSql stand-in: one select on the table named like T1, or on a given SQL text.
// Where expressions become SQL; every value that doesn't involve the row goes as a parameter.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace FreeSql
{
    public class SelectQuery<T1> where T1 : class
    {
        private static readonly Dictionary<ExpressionType, string> Operators = new Dictionary<ExpressionType, string>
        {
            { ExpressionType.Equal, "=" },
            { ExpressionType.NotEqual, "<>" },
            { ExpressionType.LessThan, "<" },
            { ExpressionType.LessThanOrEqual, "<=" },
            { ExpressionType.GreaterThan, ">" },
            { ExpressionType.GreaterThanOrEqual, ">=" }
        };

        private readonly MySqlFreeSql _freeSql;

        private readonly List<string> _conditions = new List<string>();

        private string _source = $"`{typeof(T1).Name}`";

        private string _orderBy;

        public SelectQuery(MySqlFreeSql freeSql)
        {
            _freeSql = freeSql;
        }

        public SelectQuery<T1> Where(Expression<Func<T1, bool>> exp)
        {
            _conditions.Add(Translate(exp.Body));
            return this;
        }

        public SelectQuery<T1> WithSql(string sql)
        {
            _source = $"({sql})";
            return this;
        }

        public SelectQuery<T1> OrderBy<TMember>(Expression<Func<T1, TMember>> column)
        {
            _orderBy = Translate(column.Body);
            return this;
        }

        public string ToSql()
        {
            return ToSql("a.*");
        }

        public List<T1> ToList()
        {
            return _freeSql.Query<T1>(ToSql());
        }

        public List<TReturn> ToList<TReturn>(string field)
        {
            return _freeSql.Query<TReturn>(ToSql(field));
        }

        private string ToSql(string field)
        {
            var sql = $"SELECT {field} FROM {_source} a";
            if (_conditions.Count > 0) sql += " WHERE " + string.Join(" AND ", _conditions);
            if (_orderBy != null) sql += " ORDER BY " + _orderBy;
            return sql;
        }

        private string Translate(Expression expression)
        {
            if (!UsesRow(expression))
            {
                var value = Evaluate(expression);
                return value == null ? "NULL" : _freeSql.AddParameter(value is Enum ? Convert.ToInt32(value) : value);
            }
            switch (expression)
            {
                case BinaryExpression binary when binary.NodeType == ExpressionType.AndAlso:
                    return $"({Translate(binary.Left)} AND {Translate(binary.Right)})";
                case BinaryExpression binary when Operators.ContainsKey(binary.NodeType):
                    var right = Translate(binary.Right);
                    if (right == "NULL")
                        return $"{Translate(binary.Left)} IS {(binary.NodeType == ExpressionType.Equal ? "" : "NOT ")}NULL";
                    return $"{Translate(binary.Left)} {Operators[binary.NodeType]} {right}";
                case UnaryExpression unary when unary.NodeType == ExpressionType.Convert:
                    return Translate(unary.Operand);
                case MemberExpression member when member.Expression is ParameterExpression:
                    return "a." + member.Member.Name;
                default:
                    throw new NotSupportedException(expression.ToString());
            }
        }

        private static bool UsesRow(Expression expression)
        {
            return expression switch
            {
                ParameterExpression => true,
                MemberExpression member => member.Expression != null && UsesRow(member.Expression),
                UnaryExpression unary => UsesRow(unary.Operand),
                BinaryExpression binary => UsesRow(binary.Left) || UsesRow(binary.Right),
                MethodCallExpression call => (call.Object != null && UsesRow(call.Object)) || call.Arguments.Any(UsesRow),
                _ => false
            };
        }

        private static object Evaluate(Expression expression)
        {
            return expression is ConstantExpression constant
                ? constant.Value
                : Expression.Lambda<Func<object>>(Expression.Convert(expression, typeof(object))).Compile()();
        }
    }
}
