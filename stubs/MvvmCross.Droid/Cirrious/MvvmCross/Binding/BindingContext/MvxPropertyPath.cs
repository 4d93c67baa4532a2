// Stand-in support: the property path of a lambda (vm => vm.Track.Title -> "Track.Title", v => v.Items[0] -> "Items[0]").
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Cirrious.MvvmCross.Binding.BindingContext
{
    public static class MvxPropertyPath
    {
        public static string Of(LambdaExpression expression)
        {
            var parts = new List<string>();
            var current = expression.Body;
            while (current != null)
            {
                switch (current)
                {
                    case UnaryExpression unary when current.NodeType == ExpressionType.Convert || current.NodeType == ExpressionType.ConvertChecked:
                        current = unary.Operand;
                        continue;
                    case MemberExpression member:
                        parts.Insert(0, member.Member.Name);
                        current = member.Expression;
                        continue;
                    case MethodCallExpression call when call.Method.Name == "get_Item" && call.Arguments.Count == 1:
                        var key = Expression.Lambda(call.Arguments[0]).Compile().DynamicInvoke();
                        parts.Insert(0, "[" + key + "]");
                        current = call.Object;
                        continue;
                    case BinaryExpression binary when current.NodeType == ExpressionType.ArrayIndex:
                        var index = Expression.Lambda(binary.Right).Compile().DynamicInvoke();
                        parts.Insert(0, "[" + index + "]");
                        current = binary.Left;
                        continue;
                    case ParameterExpression _:
                        current = null;
                        continue;
                    default:
                        throw new ArgumentException("binding path not supported: " + expression);
                }
            }
            var path = string.Join(".", parts).Replace(".[", "[");
            return path.Length == 0 ? "." : path;
        }
    }
}
