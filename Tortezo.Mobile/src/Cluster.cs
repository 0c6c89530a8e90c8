/*
 * Holds one marker shown on a CustomMap: a single pin or a group of pins, with its count,
 * position, title and tap action.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Maps;

namespace Tortezo.Mobile
{
    public class Cluster
    {
        public List<object> Items { get; set; }
        public CustomPin CustomPin { get; set; }
        public int Count { get; set; }
        public System.Action Clicked { get; set; }
        public Position Position { get; set; }
        public string Title { get; set; }
        public Guid Id { get; set; }
    }
}
