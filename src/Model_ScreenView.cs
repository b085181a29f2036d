/*
 * Empty model class that has only a parameterless constructor.
 */
namespace Main_App
{
    class Model_ScreenView
    {
        public Model_ScreenView()
        {

        }

    }
}
