/*
 * Runs the entity tests and then the miscellaneous tests, each on a newly created instance.
 */
namespace com.oblania.API.Implementation
{
    public class Test
    {
        public static void RunTests()
        {
            EntityTests entityTest = new EntityTests();
            entityTest.TestEntities();

            MiscTests miscTest = new MiscTests();
            miscTest.StartMiscTests();
        }
    }
}
