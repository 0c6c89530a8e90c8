/*
 * Settings for a combo box: a title, a text colour, an option list, a selected index and a name.
 * Every setting except Name raises OnPropertyChanged when assigned. The attributes here use a
 * constructor taking a string and a number instead of named arguments only.
 */
using System;
using System.Collections.Generic;
using Tortezo.Mobile.Attributes;
  using Xamarin.Forms;

  namespace Tortezo.Mobile
{
    public class ComboBoxViewModel : ControlViewModel
    {
        private string _title;
        private Color _textColor;
        private List<string> _options;
        /// <summary>
        /// The index is not checked against Options. It can be out of range, or refer to nothing
        /// when Options is null.
        /// </summary>
        private int _selectedOptionIndex;

        [PropertyAttribute("Title", 1)]
        public string Title { get { return _title; } set { _title = value;  OnPropertyChanged("Title"); } }
        [PropertyAttribute("Text Color",2, DefaultValue = "#000000")]
        public Color TextColor { get { return _textColor; } set { _textColor = value;OnPropertyChanged("TextColor"); } }
        [PropertyAttribute("Options", 3)]
        public List<string> Options { get { return _options; } set { _options = value;  OnPropertyChanged("Options"); } }
        [PropertyAttribute("Selected Option Index", 4)]
        public int SelectedOptionIndex { get { return _selectedOptionIndex; } set { _selectedOptionIndex = value; OnPropertyChanged("SelectedOptionIndex"); } }
        [PropertyAttribute("Name", 5)]
        public string Name { get; set; }

    }
}
