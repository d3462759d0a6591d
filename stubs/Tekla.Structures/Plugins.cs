// Stand-in for the Tekla Structures Open API (Tekla.Structures.Plugins): the plug-in base class,
// its attributes and inputs. The host fills PluginData: unset ints and doubles hold
// int.MinValue, unset strings are empty. Not the vendor's code.
namespace Tekla.Structures.Plugins
{
    using System;
    using System.Collections.Generic;

    [AttributeUsage(AttributeTargets.Class)]
    public class PluginAttribute : Attribute
    {
        public PluginAttribute(string name)
        {
            this.Name = name;
        }

        public string Name { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class PluginUserInterfaceAttribute : Attribute
    {
        public PluginUserInterfaceAttribute(string description)
        {
            this.Description = description;
        }

        public string Description { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class StructuresFieldAttribute : Attribute
    {
        public StructuresFieldAttribute(string attributeName)
        {
            this.AttributeName = attributeName;
        }

        public string AttributeName { get; private set; }
    }

    /// <summary>
    /// In this stub the input is only a single point or an identifier, unlike the Tekla Open API,
    /// whose InputDefinition also accepts an ArrayList of points, such as the list
    /// Picker.PickPoints returns.
    /// </summary>
    public class InputDefinition
    {
        private readonly object input;

        public InputDefinition(Tekla.Structures.Geometry3d.Point point)
        {
            this.input = point;
        }

        public InputDefinition(Identifier id)
        {
            this.input = id;
        }

        public object GetInput()
        {
            return this.input;
        }
    }

    public abstract class PluginBase
    {
        public abstract List<InputDefinition> DefineInput();

        public abstract bool Run(List<InputDefinition> input);

        protected bool IsDefaultValue(int value)
        {
            return value == int.MinValue;
        }

        protected bool IsDefaultValue(double value)
        {
            return value == int.MinValue;
        }

        protected bool IsDefaultValue(string value)
        {
            return string.IsNullOrEmpty(value);
        }
    }
}
