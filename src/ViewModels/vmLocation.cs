/*
 * An empty view model with no state or behaviour.
 */
namespace MivaRio.ViewModels
{
    public class vmLocation
    {
        public vmLocation()
        {
        }
    }
}
