/*
 * Gathers fragment responses in arrival order and sums their lengths, counting a repeated fragment
 * again. Success comes once the sum reaches the latest fragment's TotalLength; for example, with a
 * total of 100, fragments of 60 and 40 succeed on the second.
 */
using System.Collections.Generic;

public class FragmentCollectorHandler : ChainedResponseHandler {
    public int Total = 0;
    public List<FragmentResponse> Fragments = new List<FragmentResponse>();

    public FragmentCollectorHandler() {
        Total = 0;
    }

    internal override void HandleResponse( ResponseHeader header, FragmentResponse response) {
        Fragments.Add( response);
        Total += response.Length;
        if ( Total >= response.TotalLength) {
            UpdateStatus( HandlerStatus.Success);
        }
    }
}
