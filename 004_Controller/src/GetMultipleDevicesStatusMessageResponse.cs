/*
 * Collects items that arrive one per ItemResponse and reports success when enough have arrived. It
 * inherits ChainedResponseHandler, whose HandleResponse(ResponseHeader) restarts the timer. Items
 * and _responseCount accumulate across calls and are never cleared.
 */
using System.Collections.Generic;

/// <summary>
/// Class for retrieving an array of item responses.
/// </summary>
public class GetMultipleDevicesStatusMessageResponse : ChainedResponseHandler {

    private int _responseCount;
    public List<ItemData> Items = new List<ItemData>();

    public GetMultipleDevicesStatusMessageResponse() : base() {
        _responseCount = 0;
    }

    internal override void HandleResponse(ResponseHeader header, ItemResponse response) {

        // An ItemCount of zero means there is nothing to collect, so the handler succeeds without
        // adding an item.
        if (response.ItemCount == 0) {
            UpdateStatus(SuccessStatus);
            return;
        }

        Items.Add(response.Item);
        _responseCount++;
        // The threshold comes from the latest response. With ItemCount 3, the third reply brings
        // _responseCount to 3 and triggers success, while the first two only add their items.
        if (_responseCount >= response.ItemCount) {
            UpdateStatus(SuccessStatus);
        }
    }
}
