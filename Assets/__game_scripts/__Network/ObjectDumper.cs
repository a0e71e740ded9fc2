/*
 * Prints an object graph as indented text by reflection, to the console or a given TextWriter.
 * Each static Write makes a one-off dumper holding the writer, the depth limit and two counters,
 * and WriteObject walks the value: simple values on one line, collections item by item, other
 * objects as one line of public fields and properties followed by nested dumps of their
 * reference-typed members. level is the current nesting and depth the deepest level expanded, so
 * depth 0 prints only the top object's own line.
 */
using System;
using System.IO;
using System.Collections;
using System.Reflection;

namespace ProjectM
{
    public class ObjectDumper
    {
        TextWriter writer;
        /// <summary>
        /// Characters written on the current line by Write; WriteIndent does not add to it, so tab
        /// stops are measured from the end of the indent.
        /// </summary>
        int pos;
        /// <summary>
        /// Current nesting, raised around each recursive dump and used for indentation.
        /// </summary>
        int level;
        int depth;

        private ObjectDumper(int depth)
        {
            this.depth = depth;
        }

        public static void Write(object element)
        {
            Write(element, 0);
        }

        public static void Write(object element, int depth)
        {
            Write(element, depth, Console.Out);
        }

        public static void Write(object element, int depth, TextWriter log)
        {
            ObjectDumper dumper = new ObjectDumper(depth);
            dumper.writer = log;
            dumper.WriteObject(null, element);
        }

        void Write(string s)
        {
            if (s != null)
            {
                writer.Write(s);
                pos += s.Length;
            }
        }

        void WriteIndent()
        {
            // Two spaces per level, e.g. level 2 gives four spaces.
            for (int i = 0; i < level; i++) writer.Write("  ");
        }

        void WriteLine()
        {
            writer.WriteLine();
            pos = 0;
        }

        void WriteTab()
        {
            // Writes at least two spaces, then pads to the next multiple of 8: pos 5 goes to 7
            // then 8, pos 6 goes to 8, pos 8 goes to 10 then 16.
            Write("  ");
            while (pos % 8 != 0) Write(" ");
        }

        void WriteObject(string prefix, object element)
        {
            // Null, value types and strings end the walk as a single line after the prefix.
            if (element == null || element is ValueType || element is string)
            {
                WriteIndent();
                Write(prefix);
                WriteValue(element);
                WriteLine();
            }
            else
            {
                IEnumerable enumerableElement = element as IEnumerable;
                if (enumerableElement != null)
                {
                    foreach (object item in enumerableElement)
                    {
                        // Nested collections print a "..." line and are expanded one level deeper
                        // only while level is below depth; other items are dumped at the current
                        // level with the same prefix.
                        if (item is IEnumerable && !(item is string))
                        {
                            WriteIndent();
                            this.Write(prefix);
                            this.Write("...");
                            this.WriteLine();
                            if (this.level < this.depth)
                            {
                                this.level++;
                                WriteObject(prefix, item);
                                this.level--;
                            }
                        }
                        else
                        {
                            WriteObject(prefix, item);
                        }
                    }
                }
                else
                {
                    // Only public instance members are read; methods and other member kinds are
                    // dropped by the field and property checks below.
                    MemberInfo[] members = element.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance);
                    WriteIndent();
                    Write(prefix);
                    bool propWritten = false;
                    foreach (MemberInfo m in members)
                    {
                        FieldInfo f = m as FieldInfo;
                        PropertyInfo p = m as PropertyInfo;
                        if (f != null || p != null)
                        {
                            // Members after the first are separated by WriteTab padding.
                            if (propWritten)
                            {
                                WriteTab();
                            }
                            else
                            {
                                propWritten = true;
                            }
                            Write(m.Name);
                            Write("=");
                            Type t = f != null ? f.FieldType : p.PropertyType;
                            // Simple members print their value here; reference members print a
                            // marker and are expanded in the second pass.
                            if (t.IsValueType || t == typeof(string))
                            {
                                WriteValue(f != null ? f.GetValue(element) : p.GetValue(element, null));
                            }
                            else
                            {
                                if (typeof(IEnumerable).IsAssignableFrom(t))
                                {
                                    Write("...");
                                }
                                else
                                {
                                    Write("{ }");
                                }
                            }
                        }
                    }
                    // An object with no public fields or properties leaves its prefix line open,
                    // so the next output continues on it.
                    if (propWritten) WriteLine();

                    if (level < depth)
                    {
                        foreach (MemberInfo m in members)
                        {
                            FieldInfo f = m as FieldInfo;
                            PropertyInfo p = m as PropertyInfo;
                            if (f != null || p != null)
                            {
                                Type t = f != null ? f.FieldType : p.PropertyType;
                                if (!(t.IsValueType || t == typeof(string)))
                                {
                                    object value = f != null ? f.GetValue(element) : p.GetValue(element, null);
                                    // Null reference members are skipped entirely in the nested
                                    // pass.
                                    if (value != null)
                                    {
                                        level++;
                                        WriteObject(m.Name + ": ", value);
                                        level--;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        void WriteValue(object o)
        {
            if (o == null)
            {
                Write("null");
            }
            else if (o is DateTime)
            {
                // DateTime is tested before the general value-type branch so it prints as a short
                // date in the current culture.
                Write(((DateTime)o).ToShortDateString());
            }
            else if (o is ValueType || o is string)
            {
                Write(o.ToString());
            }
            else if (o is IEnumerable)
            {
                Write("...");
            }
            else
            {
                Write("{ }");
            }

        }

    }
}
