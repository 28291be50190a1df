/*
 * Record loader contract: writes a string and loads DeviceInfo entries for an array of ids.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace com.oblania.IoC;

public interface IRecordLoader {
    void Write(string value);

    /// <summary>
    /// The token comes first and the ids after it, unlike the trailing optional tokens of the
    /// entity contracts.
    /// </summary>
    Task<IEnumerable<DeviceInfo>> LoadByIdsAsync(System.Threading.CancellationToken cancellationToken, Guid[] ids);
}
