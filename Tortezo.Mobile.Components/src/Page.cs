/*
 * Models one page: identity, version, background color or image, properties, controls, parameters
 * and a view model type name, all as plain settable data.
 */
using System;
using System.Collections.Generic;

namespace Tortezo.Mobile.Components
{
	public class Page
    {
        public Guid Id
        {
            get;
            set;
        }
         public Guid? ParentPageId
        {
            get;
            set;
        }
         public string Identifier
         {
             get;
             set;
         }
         public int Version
         {
             get;
             set;
         }
         public string Name
         {
             get;
             set;
         }
         public string BackgroundColor
         {
             get;
             set;
         }

         public string BackgroundImage
         {
             get;
             set;
         }
         public List<Property> Properties
         {
             get;
             set;
         }
         public List<Control> Controls
         {
             get;
             set;
         }

         public List<PageParameter> Parameters
         {
             get;
             set;
         }

         public string PageViewModelType
         {
             get;
             set;
         }

         /// <summary>
         /// Sets the background to white "#ffffff" and creates empty Properties and Controls;
         /// Parameters is not created and stays null until assigned, so code reading it must check
         /// for null.
         /// </summary>
         public Page()
         {
             BackgroundColor = "#ffffff";
             Properties = new List<Property>();
             Controls = new List<Control>();
         }
    }
}
