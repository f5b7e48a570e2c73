/*
 * Holds the inputs, results and intermediate values for local pier scour records, plus attributes
 * and reflection helpers that attach a text label and a number to enum members. LocalPier carries
 * the per-pier inputs and owns three nested objects for debris, output and extras, which start out
 * as new instances so callers can set their fields without creating them first. LocalPierScour and
 * LocalPierData add nothing beyond LocalPier and a list of it. EnumExtensions reads
 * DescriptionAttribute and ValueAttribute back from enum fields, either for one member or as a
 * list of strings covering every member of an enum type.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System;

namespace Brease1.Scour
{
    public class ContractionScour
    {
    }

    /// <summary>
    /// Adds no members, so it carries exactly the LocalPier fields.
    /// </summary>
    public class LocalPierScour : LocalPier
    {
        public LocalPierScour()
        {
        }
    }

    public class LocalPierData : List<LocalPier>
    {
    }

    public class LocalPier
    {
        public string Pier { get; set; }

        public LocalPierEquation Equation { get; set; }

        public PierType Type { get; set; }

        public int NumColumns { get; set; }

        public double ColumnSpacing { get; set; }

        public PierShape K1 { get; set; }

        public double Skew { get; set; }

        public double PierLength { get; set; }

        public double PierWidth { get; set; }

        public double K2 { get; set; }

        public BedForms K3 { get; set; }

        public BedElevation ElevationType { get; set; }

        public double Elevation { get; set; }

        public double FlowDepth { get; set; }

        public double Velocity { get; set; }

        public double MedianD { get; set; }

        public double Kw { get; set; }

        /// <summary>
        /// Initialised here so that a freshly constructed pier already has a debris record; Result
        /// and Extra below follow the same pattern.
        /// </summary>
        public Debris DebrisData { get; set; } = new Debris();

        public Output Result { get; set; } = new Output();

        public LocalPierExtras Extra { get; set; } = new LocalPierExtras();
    }

    public class Debris
    {
        public bool HasDebris { get; set; }

        public DebrisShape Shape { get; set; }

        public double Height { get; set; }

        public double Width { get; set; }

        public double EffectivePierWidth { get; set; }
    }

    public class Output
    {
        public double ScourDepth { get; set; }

        public double ScourElevation { get; set; }
    }

    public class LocalPierExtras
    {
        public double Froude { get; set; }

        public double CriticalVelocity { get; set; }

        public bool HasWidePier { get; set; }

        public double LocalElevation { get; set; }
    }

    /// <summary>
    /// Stores a display label for an enum member, read back by GetDescription and by both list
    /// helpers.
    /// </summary>
    public class DescriptionAttribute : Attribute
    {
        public string Description;

        public DescriptionAttribute(string description)
        {
            Description = description;
        }
    }

    /// <summary>
    /// Stores a number for an enum member, read back by GetValue and GetEnumDescriptionAndValue.
    /// </summary>
    public class ValueAttribute : Attribute
    {
        public double Value;

        public ValueAttribute(double value)
        {
            Value = value;
        }
    }

    public static class EnumExtensions
    {
        /// <summary>
        /// Looks up the member name, then the matching field, then its DescriptionAttribute, and
        /// returns null if any step finds nothing, for example a value cast from an integer that no
        /// member has.
        /// </summary>
        public static string GetDescription(this Enum value)
        {
            Type type = value.GetType();
            string name = Enum.GetName(type, value);
            if(name == null)
            {
                return null;
            }

            System.Reflection.FieldInfo field = type.GetField(name);
            if(field == null)
            {
                return null;
            }

            var attribute = System.Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) as DescriptionAttribute;
            if(attribute == null)
            {
                return null;
            }
            
            return attribute.Description;
        }

        /// <summary>
        /// Uses the same lookup chain as GetDescription but reads ValueAttribute. A missing name,
        /// field or attribute yields 0.0, which looks the same as a member whose ValueAttribute is
        /// 0.
        /// </summary>
        public static double GetValue(this Enum value)
        {
            Type type = value.GetType();
            string name = Enum.GetName(type, value);
            if (name == null)
            {
                return 0.0;
            }

            System.Reflection.FieldInfo field = type.GetField(name);
            if (field == null)
            {
                return 0.0;
            }

            var attribute = System.Attribute.GetCustomAttribute(field, typeof(ValueAttribute)) as ValueAttribute;
            if (attribute == null)
            {
                return 0.0;
            }

            return attribute.Value;
        }
        
        /// <summary>
        /// return List<string> that contain combination of <see cref="ValueAttribute"/> and <see cref="DescriptionAttribute"/> to be used as description in ComboBox
        /// description is a combination of <see cref="ValueAttribute"/> value and <see cref="DescriptionAttribute"/> two are separated by comma
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static List<string> GetEnumDescriptionAndValue<T>()
        {
            var type = typeof(T);
            // An enum type reports System.Enum as its direct base type, so any other T is rejected
            // before reflection starts.
            if (type.BaseType != typeof(Enum))
            {
                throw new ArgumentException(type.ToString() + " is not System.Enum");
            }

            List<string> descriptions = new List<string>();
            var values = Enum.GetValues(typeof(T));
            foreach (var value in values)
            {
                // The boxed enum's ToString gives its member name, which selects the field that
                // carries the attributes.
                System.Reflection.FieldInfo info = value.GetType().GetField(value.ToString());
                DescriptionAttribute[] attributes = (DescriptionAttribute[])info.GetCustomAttributes(typeof(DescriptionAttribute), false);
                ValueAttribute[] values1 = (ValueAttribute[])info.GetCustomAttributes(typeof(ValueAttribute), false);

                // Each entry is the description, a comma and a space, then the number. For
                // example, a member with description "Round" and value 1.0 gives "Round, 1". A
                // member lacking either attribute makes the [0] index throw.
                descriptions.Add(attributes[0].Description + ", " + values1[0].Value.ToString());
            }

            return descriptions;
        }

        public static List<string> GetEnumDescription<T>()
        {
            var type = typeof(T);
            if (type.BaseType != typeof(Enum))
            {
                throw new ArgumentException(type.ToString() + " is not System.Enum");
            }

            List<string> descriptions = new List<string>();
            // Entries follow Enum.GetValues order, which is sorted by underlying value, so list
            // positions line up with members in that order.
            var values = Enum.GetValues(typeof(T));
            foreach (var value in values)
            {
                System.Reflection.FieldInfo info = value.GetType().GetField(value.ToString());
                DescriptionAttribute[] attributes = (DescriptionAttribute[])info.GetCustomAttributes(typeof(DescriptionAttribute), false); ;
                // Only the first DescriptionAttribute is used, and a member without one causes an
                // index exception here.
                descriptions.Add(attributes[0].Description);
            }

            return descriptions;
        }
    }
}
