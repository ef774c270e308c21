/*
 * Empty view model that only inherits BaseViewModel's property-change support.
 */
namespace GenericApp.ViewModels
{
    class AddRequestForTravelViewModel : BaseViewModel
    {
    }
}
