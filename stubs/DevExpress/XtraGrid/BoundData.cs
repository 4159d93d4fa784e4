// Stand-in for DevExpress WinForms: reads the rows of a bound data source and their fields by name, for grids, trees and charts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace DevExpress.XtraGrid
{
    internal static class BoundData
    {
        // The list behind a data source: a RealTimeSource's list, a list source's list, or the source itself.
        public static object Unwrap(object dataSource)
        {
            if (dataSource is DevExpress.Data.RealTimeSource realTime)
            {
                return Unwrap(realTime.DataSource);
            }
            if (dataSource is IListSource listSource)
            {
                return listSource.GetList();
            }
            return dataSource;
        }

        // A copy of the rows, so that another thread may go on changing the source.
        public static List<object> GetRows(object dataSource)
        {
            var rows = new List<object>();
            if (!(Unwrap(dataSource) is IEnumerable items) || items is string)
            {
                return rows;
            }
            for (int attempt = 0; attempt < 3; attempt++)
            {
                try
                {
                    rows.Clear();
                    foreach (object item in items)
                    {
                        rows.Add(item);
                    }
                    break;
                }
                catch (InvalidOperationException)
                {
                }
                catch (ArgumentException)
                {
                }
            }
            return rows;
        }

        public static PropertyDescriptor FindField(object row, string fieldName)
        {
            if (row == null || string.IsNullOrEmpty(fieldName))
            {
                return null;
            }
            return TypeDescriptor.GetProperties(row).Find(fieldName, true);
        }

        public static object GetValue(object row, string fieldName)
        {
            return FindField(row, fieldName)?.GetValue(row);
        }

        public static bool TryGetNumber(object value, out double number)
        {
            number = 0;
            if (value == null || value is DateTime || value is DBNull)
            {
                return false;
            }
            if (value is string text)
            {
                return double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out number)
                    || double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
            }
            if (value is IConvertible)
            {
                try
                {
                    number = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                    return !double.IsNaN(number) && !double.IsInfinity(number);
                }
                catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException)
                {
                }
            }
            return false;
        }

        // Orders two field values: as comparable values when they are, else as text.
        public static int Compare(object x, object y)
        {
            try
            {
                return Comparer.Default.Compare(x, y);
            }
            catch (ArgumentException)
            {
                return string.Compare(Convert.ToString(x, CultureInfo.CurrentCulture), Convert.ToString(y, CultureInfo.CurrentCulture), StringComparison.CurrentCulture);
            }
        }

        // Calls back whenever the source reports a change of its rows or of a row's fields; returns the way to stop.
        public static Action Watch(object dataSource, Action changed)
        {
            object source = Unwrap(dataSource);
            if (source is IBindingList bindingList)
            {
                ListChangedEventHandler handler = (s, e) => changed();
                bindingList.ListChanged += handler;
                return () => bindingList.ListChanged -= handler;
            }
            if (source is INotifyCollectionChanged observable)
            {
                NotifyCollectionChangedEventHandler handler = (s, e) => changed();
                observable.CollectionChanged += handler;
                return () => observable.CollectionChanged -= handler;
            }
            return () => { };
        }

        // Runs the action on the control's thread: at once when already there, else queued.
        public static void Post(Control control, Action action)
        {
            if (control == null || control.IsDisposed)
            {
                return;
            }
            if (!control.InvokeRequired)
            {
                action();
            }
            else if (control.IsHandleCreated)
            {
                control.BeginInvoke(action);
            }
        }
    }
}
