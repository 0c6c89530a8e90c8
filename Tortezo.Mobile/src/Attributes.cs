using System;

namespace Tortezo.Mobile.Attributes
{
    /// <summary>
    /// Marks a view model property that the renderer fills from the component properties of the
    /// same name. DisplayName, Order and DefaultValue are for the editor.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class PropertyAttribute : Attribute
    {
        public string DisplayName { get; set; }
        public int Order { get; set; }
        public string Description { get; set; }
        public object DefaultValue { get; set; }

        public PropertyAttribute()
        {
        }

        public PropertyAttribute(string displayName, int order)
        {
            DisplayName = displayName;
            Order = order;
        }

        public PropertyAttribute(string displayName, int order, string description, object defaultValue)
        {
            DisplayName = displayName;
            Order = order;
            Description = description;
            DefaultValue = defaultValue;
        }
    }

    /// <summary>
    /// Marks the view model property of a control or a page; the renderer creates it when null.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class ViewModelAttribute : Attribute
    {
    }

    /// <summary>
    /// Registers a control under identifier and version. The one-argument form means version 1.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class ControlAttribute : Attribute
    {
        public string Identifier { get; set; }
        public int Version { get; set; }
        public string Title { get; set; }
        public bool CreatesNativeView { get; set; }
        public string HexColor { get; set; }
        public bool Selectable { get; set; }
        public bool NeedsGestureRecognizers { get; set; }

        public ControlAttribute(string identifier)
        {
            Identifier = identifier;
            Version = 1;
            NeedsGestureRecognizers = true;
        }

        public ControlAttribute(string identifier, int version, string title, bool selectable, string editorColor)
            : this(identifier)
        {
            Version = version;
            Title = title;
            Selectable = selectable;
            HexColor = editorColor;
        }
    }

    /// <summary>
    /// Registers a page type under identifier and version.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class PageAttribute : Attribute
    {
        public string Identifier { get; set; }
        public int Version { get; set; }

        public PageAttribute(string identifier, int version)
        {
            Identifier = identifier;
            Version = version;
        }
    }

    /// <summary>
    /// Marks an app view model that pages use as their PageViewModelType.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class PageViewModelAttribute : Attribute
    {
    }

    /// <summary>
    /// Restricts a control to one application id.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class ControlRestrictedAppAttribute : Attribute
    {
        public string AppId { get; set; }

        public ControlRestrictedAppAttribute(string appId)
        {
            AppId = appId;
        }
    }
}
