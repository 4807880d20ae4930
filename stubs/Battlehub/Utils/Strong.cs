// Stand-in for Battlehub.Utils.Strong (runtime-editor asset): the property a lambda such as x => x.Name reads, found from its expression tree.
using System;
using System.Linq.Expressions;
using System.Reflection;

namespace Battlehub.Utils
{
    public static class Strong
    {
        // The name, when given, is looked up on T if the lambda reads no property.
        public static System.Reflection.PropertyInfo PropertyInfo<T, U>(Expression<Func<T, U>> expression, string name = null)
        {
            Expression body = expression.Body;
            while (body.NodeType == ExpressionType.Convert || body.NodeType == ExpressionType.ConvertChecked)
            {
                body = ((UnaryExpression)body).Operand;
            }
            MemberExpression member = body as MemberExpression;
            System.Reflection.PropertyInfo property = member != null ? member.Member as System.Reflection.PropertyInfo : null;
            if (property == null && name != null)
            {
                property = typeof(T).GetProperty(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            }
            if (property == null)
            {
                throw new ArgumentException("The expression reads no property: " + expression);
            }
            return property;
        }
    }
}
