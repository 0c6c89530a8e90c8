// The customizers and services import the page ids with "using Ids.phoneandroidios320568;", while
// the ids are nested static classes of DrareTra.Mobile.Ids. This empty namespace lets those using
// lines stand, and the global using static below brings the page classes (Home, AccountLogin, ...)
// into every file.
global using static DrareTra.Mobile.Ids.phoneandroidios320568;

namespace Ids.phoneandroidios320568
{
}
