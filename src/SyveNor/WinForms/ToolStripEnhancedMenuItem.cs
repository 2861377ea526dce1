using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SyveNor.WinForms
{
    /// <summary>
    /// A menu item of a radio group: it carries the enum value it stands for, and checking it
    /// unchecks the other items of its group.
    /// </summary>
    public class ToolStripEnhancedMenuItem : ToolStripMenuItem
    {
        public object AssociatedEnumValue { get; set; }
    }

    /// <summary>
    /// Where the items of a radio group go among a submenu's items.
    /// </summary>
    public enum ToolStripInjectPosition
    {
        /// <summary>Before the submenu's last item, or at its end when it has none.</summary>
        BeforeLast
    }

    /// <summary>
    /// The items of one radio group, each with the value it stands for.
    /// </summary>
    public class ToolStripRadioGroup<T>
    {
        private readonly List<KeyValuePair<T, ToolStripEnhancedMenuItem>> m_Items = new List<KeyValuePair<T, ToolStripEnhancedMenuItem>>();

        internal void Add(T value, ToolStripEnhancedMenuItem item)
        {
            m_Items.Add(new KeyValuePair<T, ToolStripEnhancedMenuItem>(value, item));
            item.Click += (s, e) => item.Checked = true;
            item.CheckedChanged += (s, e) =>
            {
                if (item.Checked)
                {
                    foreach (var other in m_Items)
                    {
                        if (other.Value != item)
                            other.Value.Checked = false;
                    }
                }
            };
        }

        /// <summary>
        /// Checks the item of the value, which raises the group's change handler.
        /// </summary>
        public void SetValue(T value)
        {
            foreach (var pair in m_Items)
            {
                if (EqualityComparer<T>.Default.Equals(pair.Key, value))
                    pair.Value.Checked = true;
            }
        }
    }

    /// <summary>
    /// Fills a submenu with a radio group.
    /// </summary>
    public static class ToolStripMenuItemExtensions
    {
        /// <summary>
        /// One item for each member of the enum T, named by its Description (or its name).
        /// onChange is raised whenever an item is checked or unchecked.
        /// </summary>
        public static ToolStripRadioGroup<T> InjectEnumRadioGroup<T>(this ToolStripMenuItem item, ToolStripInjectPosition position, EventHandler onChange)
        {
            var group = new ToolStripRadioGroup<T>();
            int index = insertIndex(item, position);
            var names = new EnumDescriptionTypeConverter(typeof(T));
            foreach (T value in Enum.GetValues(typeof(T)))
            {
                inject(item, index++, group, value, new ToolStripEnhancedMenuItem { Text = names.ConvertToString(value), AssociatedEnumValue = value }, onChange);
            }
            return group;
        }

        /// <summary>
        /// One item for each name, with the selected one checked. With no names there is no group
        /// (null).
        /// </summary>
        public static ToolStripRadioGroup<string> InjectStringArrayRadioGroup(this ToolStripMenuItem item, string[] names, string selected, ToolStripInjectPosition position, EventHandler onChange)
        {
            if (names == null)
            {
                return null;
            }
            var group = new ToolStripRadioGroup<string>();
            int index = insertIndex(item, position);
            foreach (var name in names)
            {
                inject(item, index++, group, name, new ToolStripEnhancedMenuItem { Text = name }, onChange);
            }
            group.SetValue(selected);
            return group;
        }

        private static int insertIndex(ToolStripMenuItem item, ToolStripInjectPosition position)
        {
            return Math.Max(0, item.DropDownItems.Count - 1);
        }

        private static void inject<T>(ToolStripMenuItem item, int index, ToolStripRadioGroup<T> group, T value, ToolStripEnhancedMenuItem menuItem, EventHandler onChange)
        {
            group.Add(value, menuItem);
            menuItem.CheckedChanged += onChange;
            item.DropDownItems.Insert(index, menuItem);
        }
    }
}
