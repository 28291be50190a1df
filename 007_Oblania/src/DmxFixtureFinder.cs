/*
 * Gathers the DMX output fixtures of all given satellites into one new list, keeping satellite
 * order.
 */
using System.Collections.Generic;
using Oblania.Data.Entities;

public static class DmxFixtureFinder
{
    public static List<DmxOutFixture> FlattenFixtures(List<Satellite> satellites)
    {
        List<DmxOutFixture> fixtures = new List<DmxOutFixture>();
        foreach (Satellite satellite in satellites)
        {
            fixtures.AddRange(satellite.DMXOutFixtures);
        }
        return fixtures;
    }
}
