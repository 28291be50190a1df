/*
 * Gives Task an Observe extension method whose body is empty.
 */
using System.Threading.Tasks;

public static class TaskExtensions
{
    public static void Observe(this Task task)
    {
    }
}
