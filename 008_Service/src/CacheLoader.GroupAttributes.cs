/*
 * Persists and synchronises cache contexts, descriptors and device groups through the client
 * repository. Most methods follow one order: sync the resource if it is enabled, save it, apply
 * attributes or metadata, then refresh. Device groups also assign every entry to every child, are
 * removed and unloaded, and rethrow device- or child-typed unload errors at the end. Children are
 * rebuilt from a device report by position.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using System.Collections;
using System.Threading.Tasks;
using Oblania.Types;
using Oblania.Controller;
using Oblania.Data;
using com.oblania.API;
using com.oblania.API.Support;
using com.oblania.API.Interfaces;
using com.oblania.Sync;

internal partial class CacheLoader : IPublisherService
{
 public async Task AttachGroupAttributeAsync(ChunkDescriptor descriptor, ItemGroup entry) {
  await clientContext.Repository.SaveAsync(descriptor);

  // The error is reported only after the save completes, using the descriptor's own alarm.
  ReportGroupError(descriptor, entry, descriptor.Alarm);
 }

 public async Task RunPipelineAsync(CacheContext source, ItemGroup entry) {
  AssignContent(source, source.Content);

  try {
   if (source.IsEnabled) {
    await SyncResourceAsync(source);
   }

   await clientContext.Repository.SaveAsync(source);
   await WriteDocumentMetadataAsync(source, null, entry);
   ApplySegmentContent(source);
  } finally {
   // Because this runs in a finally block, Group is set even when syncing, saving or writing
   // metadata throws.
   source.Group = entry;
  }

  if (source.IsEnabled) {
   await RefreshResourceAsync(source);
  }

  // This is checked after the refresh, so a context that ends with no flags fails even though it
  // was already saved.
  if (source.Flags == ChunkFlags.None) {
   throw new ErrorException(new ContextErrorDetail(source));
  }
 }

 public async Task AssignDeviceAttributesAsync(DeviceGroup container, IEnumerable <ItemGroup> entries) {
  ErrorException collectedError = null;

  if (container.IsEnabled) {
   await SyncResourceAsync(container);
  }

  await ResetDeviceAsync(container);

  if (container.Children != null && container.Children.Any()) {
   // Every entry is applied to every child, so 2 entries and 3 children give 6 calls.
   foreach (var entry in entries) foreach (var child in container.Children) AddressValidator.AssignGroup(child, entry);
  }

  await clientContext.Repository.SaveAsync(container);

  if (container.Children != null && container.Children.Any()) {
   await ApplyDeviceAttributesAsync(container, entries);
  }

  await RefreshResourceAsync(container);

  await Remove(container);
  try {
   await clientContext.Controller.UnloadAsync((container));
  } catch (ErrorException error) {
   // Only the exact type of the first error detail is checked; any other unload error propagates
   // at once.
   if (error.Errors.First().GetType() == typeof(TypedErrorDetail <DeviceGroup>) ||
       error.Errors.First().GetType() == typeof(TypedErrorDetail <ChildDevice>)) {
    collectedError = error;
   } else {
    throw error;
   }
  } catch (Exception exception) {
   throw exception;
  }

  if (collectedError != null) {
   throw collectedError;
  }
 }

 public async Task CloseFolderAsync(DeviceItem request) {
  await SyncResourceAsync(request);

  await clientContext.Repository.SaveAsync(request);
 }

 public async Task AssignItemsAsync(DeviceGroup container) {
  var expectedId = 0;
  var result = await QueryDeviceReportAsync(container);

  foreach (ChildDeviceReference reference in result.References) {
   ChildDevice child;
   // expectedId advances once per reference, so children get indexes 0, 1, 2 in report
   // order.
   child = container.Children.Where(item => item.Index == expectedId).FirstOrDefault();
   // If the report has a reference at an index with no existing child, a new child is created,
   // marked Added and registered under the container's address.
   if (child == null) {
    child = DeviceProtocolHelpers.CreateChildDeviceFromReference(reference, expectedId);
    child.State = Device.DeviceState.Added;
    AddressValidator.Register(container.Address, child);
   }
   expectedId++;

   // Existing and new children alike get their parent set and their label cleared, and the
   // container is notified once per reference.
   child.Parent = container;
   child.SetLabel("");
   container.NotifyChildrenChanged();
  }
 }

 public async Task <ChunkResult> QueryDeviceReportAsync(DeviceGroup container) {
  var result = module[container].ReadReport(DeviceProtocolHelpers.ToDeviceKey(container));

  // A report that fails validation throws with its status text instead of being returned.
  if (await ResponseValidator.IsSuccessAsync(result)) {
   return result;
  }

  throw new ErrorException(new MessageErrorDetail <Device>(container, ResourceStrings.GetString(18269), result.Status.ToString()));
 }
}
