/*
 * Makes a button that builds and pushes a filter page for another control. The control is found
 * through FilterableControlReference and must be an IFilterable. Tapping rows toggles the Selected
 * flag on the filter options themselves. The page's Validate toolbar item checks that each filter
 * keeps at least one option, asks the control for all its items, and writes back the matching
 * subset. Last, it pops the page and swaps the button image to show whether any filtering is
 * active.
 */
using System;
using System.Linq;
using Tortezo.Mobile.Attributes;
using static Tortezo.Mobile.Services;
using Xamarin.Forms;

namespace Tortezo.Mobile
{
    /// <summary>
    /// Button that opens the filters of the referenced IFilterable control, one section per filter
    /// with a checkable row per option. Validating keeps the items whose values match a checked
    /// option of every filter they carry.
    /// </summary>
    [Control("tortezo.filterbutton", 1, "Filter Button", true, "#F7BE81")]
    public class FilterButton : Control
    {
        [ViewModel]
        public FilterButtonViewModel ViewModel { get; set; }

        protected ButtonView _button;

        protected override View CreateView()
        {
            _button = new ButtonView();
            // Subscribed once, here, so reapplying the context does not add more click handlers.
            _button.Clicked += _button_Clicked;
            return _button;
        }

        protected override void OnContextChanged(object context)
        {
            _button.Text = ViewModel.Text != null ? i18n.Translate(ViewModel.Text) : null;
            _button.TextColor = ViewModel.TextColor;
            _button.FontFamily = FontsService.GetFont();
            _button.ImageWidthRequest = ViewModel.ImageWidth;
            _button.ImageHeightRequest = ViewModel.ImageHeight;
            _button.Orientation = ViewModel.ImageOrientation;
            _button.ImageAppResourceReference = ViewModel.ImageReference;
        }

        private void _button_Clicked(object sender, EventArgs e)
        {
            // Does nothing when there is no reference, or when the referenced control is not an
            // IFilterable.
            var filterable = ViewModel.FilterableControlReference?.GetControl(Parent) as IFilterable;
            if (filterable != null)
            {
                TortezoMobile.MainPage.Navigation.PushAsync(CreateFiltersPage(filterable));
            }
        }

        private Xamarin.Forms.ContentPage CreateFiltersPage(IFilterable filterable)
        {
            // The same filter list is shared by the option rows, the validation check and
            // ApplyFilters, so toggles made on the page are what validation sees.
            var filters = filterable.GetFilters();
            var layout = new StackLayout { Spacing = 0 };

            foreach (var filter in filters)
            {
                layout.Children.Add(new Xamarin.Forms.Label
                {
                    Text = filter.DisplayName,
                    TextColor = ViewModel.SectionsTextColor,
                    BackgroundColor = ViewModel.SectionsBackgroundColor,
                    Padding = new Thickness(16, 8),
                });
                foreach (var option in filter.Options)
                {
                    layout.Children.Add(CreateOptionRow(option));
                    if (ViewModel.ShowSeparator)
                    {
                        // The separator takes the options' text color and is one unit high.
                        layout.Children.Add(new Xamarin.Forms.BoxView { HeightRequest = 1, Color = ViewModel.OptionsTextColor });
                    }
                }
            }

            var page = new Xamarin.Forms.ContentPage
            {
                Title = i18n.Translate("refine"),
                Content = new Xamarin.Forms.ScrollView { Content = layout },
            };
            page.ToolbarItems.Add(new ToolbarItem
            {
                Text = i18n.Translate("validate"),
                Command = new Command(async () =>
                {
                    // Every filter needs at least one checked option.
                    if (filters.Any(f => f.Options.All(o => !o.Selected)))
                    {
                        await page.DisplayAlert(i18n.Translate("refine"), i18n.Translate("select_at_least_one_criteria"), "OK");
                        return;
                    }
                    ApplyFilters(filterable, filters);
                    await TortezoMobile.MainPage.Navigation.PopAsync();
                })
            });
            return page;
        }

        private View CreateOptionRow(FilterOption option)
        {
            var check = new Xamarin.Forms.Image { WidthRequest = 24, HeightRequest = 24 };
            var row = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(16, 8),
                BackgroundColor = ViewModel.OptionsBackgroundColor,
                Children =
                {
                    check,
                    new Xamarin.Forms.Label { Text = option.DisplayName, TextColor = ViewModel.OptionsTextColor, VerticalTextAlignment = TextAlignment.Center },
                }
            };
            // Repaints only this row's check image from option.Selected. A null image reference
            // gives a null source, so no image is shown.
            System.Action refresh = () =>
            {
                check.Source = (option.Selected ? ViewModel.CheckedImageReference : ViewModel.UncheckedImageReference)?.ToImageSource();
            };
            // Called once at creation so that the row starts with the option's current state.
            refresh();
            row.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() =>
                {
                    // Toggles the shared option object directly, so the change is kept even before
                    // validation.
                    option.Selected = !option.Selected;
                    refresh();
                })
            });
            return row;
        }

        private void ApplyFilters(IFilterable filterable, System.Collections.Generic.List<Filter> filters)
        {
            // An item is kept when, for every filter, it either carries no values for that filter
            // or at least one of its values equals the Id of a checked option. Example: checked
            // option red and unchecked blue; an item with values [blue] is dropped, [blue, red] is
            // kept, and an item with no entry for that filter is kept.
            var items = filterable.GetAllItemsToFilter().Where(item => filters.All(filter =>
            {
                var values = item.FiltersValues?.FirstOrDefault(v => v.FilterId == filter.Id);
                return values == null || values.Values.Any(v => filter.Options.Any(o => o.Selected && o.Id == v));
            }));
            // The filterable control receives the underlying Item objects, not the wrappers that
            // carry filter values.
            filterable.SetFilteredItems(items.Select(i => i.Item).ToList());

            // The filtered image shows while any option is unchecked.
            bool filtered = filters.Any(f => f.Options.Any(o => !o.Selected));
            // Falls back to ImageReference when no filtered image is configured, so the icon only
            // changes if one is set.
            _button.ImageAppResourceReference = filtered && ViewModel.ImageFilteredReference != null ? ViewModel.ImageFilteredReference : ViewModel.ImageReference;
        }
    }
}
