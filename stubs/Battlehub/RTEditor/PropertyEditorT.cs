// Stand-in for Battlehub.RTEditor.PropertyEditor<T> (runtime-editor asset): reads the bound member, shows it in the editor's control each frame it changes, and writes the user's value back through the member.
using System;
using System.Reflection;

namespace Battlehub.RTEditor
{
    public abstract class PropertyEditor<T> : PropertyEditor
    {
        // Runs after each value the user enters has been written to the target.
        public Action OnEndEditAction;

        private bool m_hasShown;
        private T m_shown;
        private bool m_showing;

        public override void Init(object target, MemberInfo memberInfo, string label = null, bool enableUndo = false)
        {
            base.Init(target, memberInfo, label, enableUndo);
            Subscribe();
            Reload();
        }

        public T GetValue()
        {
            object value = null;
            PropertyInfo property = MemberInfo as PropertyInfo;
            FieldInfo field = MemberInfo as FieldInfo;
            if (property != null)
            {
                value = property.GetValue(property.GetGetMethod(true).IsStatic ? null : Target);
            }
            else if (field != null)
            {
                value = field.GetValue(field.IsStatic ? null : Target);
            }
            return FromMember(value);
        }

        public void SetValue(T value)
        {
            PropertyInfo property = MemberInfo as PropertyInfo;
            FieldInfo field = MemberInfo as FieldInfo;
            if (property != null && property.CanWrite)
            {
                property.SetValue(property.GetSetMethod(true).IsStatic ? null : Target, ToMember(value, property.PropertyType));
            }
            else if (field != null)
            {
                field.SetValue(field.IsStatic ? null : Target, ToMember(value, field.FieldType));
            }
            Reload();
        }

        // The value the user entered: written to the target, shown as the target now holds it, then reported.
        protected void EndEdit(T value)
        {
            if (m_showing)
            {
                return;
            }
            SetValue(value);
            if (OnEndEditAction != null)
            {
                OnEndEditAction();
            }
        }

        // Shows the target's value again, as after an entry the control could not read.
        protected void Reload()
        {
            if (MemberInfo == null)
            {
                return;
            }
            T value = GetValue();
            m_showing = true;
            try
            {
                SetInputField(value);
            }
            finally
            {
                m_showing = false;
            }
            m_shown = value;
            m_hasShown = true;
        }

        // A value changed by code is shown in the next frame.
        protected virtual void Update()
        {
            if (MemberInfo == null)
            {
                return;
            }
            T value = GetValue();
            if (!m_hasShown || !Equals(value, m_shown))
            {
                Reload();
            }
        }

        protected virtual T FromMember(object value)
        {
            if (value == null)
            {
                return default(T);
            }
            if (value is T)
            {
                return (T)value;
            }
            return (T)Convert.ChangeType(value, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
        }

        protected virtual object ToMember(T value, Type memberType)
        {
            if (value == null || memberType.IsInstanceOfType(value))
            {
                return value;
            }
            return Convert.ChangeType(value, memberType, System.Globalization.CultureInfo.InvariantCulture);
        }

        // Hooks the editor's control to EndEdit; called on every Init, so it must not add a listener twice.
        protected virtual void Subscribe()
        {
        }

        protected abstract void SetInputField(T value);
    }
}
