/*
 * Exposes device get and set operations on the client as thin wrappers that each build one
 * CommandMessage through CommandFactory, pair it with a newly created response handler, and return
 * that handler to the caller. Most wrappers take a DeviceAddress and pass the request, the
 * address's tvtiittqqf value and the handler to OnResponse. SetCredentialLevelByPath, the SetMode2
 * pair and the ClientDeviceWrapper duration, events and counter methods use SendPacket instead,
 * and every factory call that takes a ClientDeviceWrapper also receives the client's Session. The
 * two logic-controller getters and SetLogicTimeout go through OnResponse with the wrapper's
 * ymfttebkcr value, SetLogicLamp and SetTriacMode send a NestedBlock plus a flag word through
 * SendWithHandler, and the two obsolete setters run their write on a background task without
 * waiting for it.
 */
using Oblania.Controller;
using Oblania.Controller.Response;
using Oblania.Types;
using Oblania.Utils;
using System;
using System.Threading.Tasks;


public partial class OblaniaClient : IDeviceController, IDisposable
{
	/// <summary>
	/// The type value is the only caller input and goes straight into the factory call; from the
	/// address only its tvtiittqqf value is used, which is the shape most DeviceAddress methods
	/// below repeat.
	/// </summary>
	public OtpCheckHandler GetRange(DeviceAddress addressData, ushort type)
	{
		CommandMessage request = CommandFactory.uulndyhgey(type);

		OtpCheckHandler handle = new OtpCheckHandler();
		// The handler is handed to OnResponse and then returned, so the caller holds the same
		// instance that OnResponse was given.
		OnResponse(request, addressData.tvtiittqqf, handle);
		return handle;
	}

	/// <summary>
	/// Takes no value besides the address; the command comes entirely from the factory and the
	/// reply type is fixed by the ebeasttkud handler.
	/// </summary>
	public ebeasttkud GetTimer(DeviceAddress addressData)
	{
		CommandMessage request = CommandFactory.uulndyhgez();

		ebeasttkud handle = new ebeasttkud();
		OnResponse(request, addressData.tvtiittqqf, handle);
		return handle;
	}

	/// <summary>
	/// The uint value is passed unchanged to the factory; no range check happens here, so any limit
	/// on it lies in the command builder or the device.
	/// </summary>
	public GenericHandler SetTimer(DeviceAddress addressData, uint value)
	{
		CommandMessage request = CommandFactory.uulndyhgfa(value);

		GenericHandler handle = new GenericHandler();
		OnResponse(request, addressData.tvtiittqqf, handle);
		return handle;
	}

	/// <summary>
	/// Unlike its neighbours, this getter overrides the handler's timeout before sending.
	/// </summary>
	public PeripheralStateHandler GetLimits(DeviceAddress addressData)
	{
		CommandMessage request = CommandFactory.uulndyhgfb();

		PeripheralStateHandler handle = new PeripheralStateHandler();
		// The timeout is set before the handler reaches OnResponse so it is already in place when
		// the request is handed over; moving this line after OnResponse could leave the request
		// running under the handler's default timeout.
		handle.SetCustomTimeout(10000);
		OnResponse(request, addressData.tvtiittqqf, handle);
		return handle;
	}

	/// <summary>
	/// Builds the same command as SetDeviceValueWithStatus through uulndyhger; the two differ only
	/// in the handler type that receives the reply.
	/// </summary>
	public GenericHandler SetDeviceValue(DeviceAddress addressData, uint identifier)
	{
		CommandMessage request = CommandFactory.uulndyhger(identifier);

		GenericHandler handle = new GenericHandler();
		OnResponse(request, addressData.tvtiittqqf, handle);
		return handle;
	}

	/// <summary>
	/// Same request as SetDeviceValue, but a StatusHandler3 receives the reply, so callers that
	/// need more than plain completion use this variant.
	/// </summary>
	public StatusHandler3 SetDeviceValueWithStatus(DeviceAddress addressData, uint identifier)
	{
		CommandMessage request = CommandFactory.uulndyhger(identifier);

		StatusHandler3 handle = new StatusHandler3();
		OnResponse(request, addressData.tvtiittqqf, handle);
		return handle;
	}

	public SnapshotHandler2 GetDeviceNetwork(DeviceAddress addressData)
	{
		CommandMessage request = CommandFactory.uulndyhges();

		SnapshotHandler2 handle = new SnapshotHandler2();
		OnResponse(request, addressData.tvtiittqqf, handle);
		return handle;
	}

	public ebeasttkts GetDeviceInfo(DeviceAddress addressData)
	{
		CommandMessage request = CommandFactory.uulndyhgeq();

		ebeasttkts handle = new ebeasttkts();
		OnResponse(request, addressData.tvtiittqqf, handle);
		return handle;
	}

	/// <summary>
	/// The bool is forwarded as is, so true and false produce two requests that differ only in the
	/// value the factory encodes.
	/// </summary>
	public GenericHandler SetDeviceEnabled(DeviceAddress addressData, bool enabled)
	{
		CommandMessage request = CommandFactory.uulndyhgfc(enabled);

		GenericHandler handle = new GenericHandler();
		OnResponse(request, addressData.tvtiittqqf, handle);
		return handle;
	}

	public AsciiTextResponseHandler GetOptions(DeviceAddress addressData)
	{
		CommandMessage request = CommandFactory.uulndyhgfh();

		AsciiTextResponseHandler handle = new AsciiTextResponseHandler();
		OnResponse(request, addressData.tvtiittqqf, handle);
		return handle;
	}

	/// <summary>
	/// The string is passed to the factory without any null or length check in this method, so any
	/// such rule belongs to uulndyhgfi.
	/// </summary>
	public GenericHandler SetName(DeviceAddress addressData, string name)
	{
		CommandMessage request = CommandFactory.uulndyhgfi(name);

		GenericHandler handle = new GenericHandler();
		OnResponse(request, addressData.tvtiittqqf, handle);
		return handle;
	}

	public ebeasttktr GetNodeRange(DeviceAddress addressData)
	{
		CommandMessage request = CommandFactory.uulndyhgfm();

		ebeasttktr handle = new ebeasttktr();
		OnResponse(request, addressData.tvtiittqqf, handle);
		return handle;
	}

	public SampleHandler GetCredentialInfo(DeviceAddress addressData)
	{
		CommandMessage request = CommandFactory.uulndyhgfo();

		SampleHandler handle = new SampleHandler();
		OnResponse(request, addressData.tvtiittqqf, handle);
		return handle;
	}

	public ReadingHandler GetCredentials(DeviceAddress addressData)
	{
		CommandMessage request = CommandFactory.uulndyhgfq();

		ReadingHandler handle = new ReadingHandler();
		OnResponse(request, addressData.tvtiittqqf, handle);
		return handle;
	}

	/// <summary>
	/// SetDeviceLimit and SetDeviceLimit2 accept the same pjtbkeyfde type but build through
	/// different factory methods, uulndyhgfn here and uulndyhgfp below, so they send different
	/// commands for the same input.
	/// </summary>
	public GenericHandler SetDeviceLimit(DeviceAddress addressData, pjtbkeyfde limit)
	{
		CommandMessage request = CommandFactory.uulndyhgfn(limit);

		GenericHandler handle = new GenericHandler();
		OnResponse(request, addressData.tvtiittqqf, handle);
		return handle;
	}

	public GenericHandler SetDeviceLimit2(DeviceAddress addressData, pjtbkeyfde limit)
	{
		CommandMessage request = CommandFactory.uulndyhgfp(limit);

		GenericHandler handle = new GenericHandler();
		OnResponse(request, addressData.tvtiittqqf, handle);
		return handle;
	}

	/// <summary>
	/// The byte level is forwarded unchanged; SetCredentialLevelByPath builds the identical command
	/// but sends it another way.
	/// </summary>
	public GenericHandler SetCredentialLevel(DeviceAddress addressData, byte level)
	{
		CommandMessage request = CommandFactory.uulndyhgfr(level);

		GenericHandler handle = new GenericHandler();
		OnResponse(request, addressData.tvtiittqqf, handle);
		return handle;
	}

	/// <summary>
	/// Builds the same command as SetCredentialLevel but sends it through SendPacket to an
	/// MessageTarget target instead of by way of OnResponse.
	/// </summary>
	public GenericHandler SetCredentialLevelByPath(MessageTarget addressData, byte level)
	{
		CommandMessage request = CommandFactory.uulndyhgfr(level);

		GenericHandler handle = new GenericHandler();
		// SendPacket takes the target first and the request second, the reverse of OnResponse's
		// argument order.
		SendPacket(addressData, request, handle);
		return handle;
	}

	/// <summary>
	/// The three bytes are passed to the factory in the order given, so swapping arguments at a
	/// call site changes the request without any error here.
	/// </summary>
	public ebeasttkog GetColor( DeviceAddress addressData, byte byte0, byte byte1, byte byte2)
	{
		CommandMessage request = CommandFactory.uulndyhgqz(byte0, byte1, byte2);

		ebeasttkog handle = new ebeasttkog();
		OnResponse(request, addressData.tvtiittqqf, handle);
		return handle;
	}

	/// <summary>
	/// The byte array is handed to the factory as given; a null or empty array is not checked in
	/// this method.
	/// </summary>
	public ebeasttkop SetData( DeviceAddress addressData, byte byte0, byte byte1, ushort ushor2, byte byte3, byte[] bytes4)
	{
		CommandMessage request = CommandFactory.uulndyhgra(byte0, byte1, ushor2, byte3, bytes4);

		ebeasttkop handle = new ebeasttkop();
		OnResponse(request, addressData.tvtiittqqf, handle);
		return handle;
	}

	public FlagResponseHandler GetData(DeviceAddress addressData)
	{
		CommandMessage request = CommandFactory.uulndyhgrb();

		FlagResponseHandler handle = new FlagResponseHandler();
		OnResponse(request, addressData.tvtiittqqf, handle);
		return handle;
	}

	/// <summary>
	/// The whole AttributeTable goes into one command, so every entry reaches the device in a
	/// single request rather than one call per entry.
	/// </summary>
	public GenericHandler SetConfig(DeviceAddress addressData, AttributeTable table)
	{
		CommandMessage request = CommandFactory.uulndyhgfs(table);

		GenericHandler handle = new GenericHandler();
		OnResponse(request, addressData.tvtiittqqf, handle);
		return handle;
	}

	public FrameHandler3 GetConfig(DeviceAddress addressData)
	{
		CommandMessage request = CommandFactory.uulndyhggb();

		FrameHandler3 handle = new FrameHandler3();
		OnResponse(request, addressData.tvtiittqqf, handle);
		return handle;
	}

	[Obsolete("Don't await this! Use the async edition")]
	public GenericHandler SetMapping(DeviceAddress addressData, ushort endpoint, AttributeValue value)
	{
		// The write's inputs are gathered into a context object because the work runs later in
		// that object's own method, not inside this call.
		ByteAttributeWriteContext context = new ByteAttributeWriteContext();
		context.Device = addressData;
		context.Endpoint = endpoint;
		context.Value = value;
		// Owner is set to this client so the context holds a reference back to the client that
		// started the write.
		context.Owner = this;
		// The handler is created before the task starts so the reference returned below is the
		// same one the background write receives.
		context.Handler = new GenericHandler();
		// StartNew queues ApplyAttributeWrite and the returned Task is discarded, so this method
		// returns without waiting and the caller can follow the write only through the handler.
		Task.Factory.StartNew(new Action(context.ApplyAttributeWrite));
		return context.Handler;
	}

	[Obsolete("Don't await this! Use the async edition")]
	public GenericHandler SetValue(DeviceAddress addressData, ushort endpoint, uint value)
	{
		// Same pattern as SetMapping, but with a uint value and UintAttributeWriteContext, whose
		// ApplyUintAttributeWrite does the work.
		UintAttributeWriteContext context = new UintAttributeWriteContext();
		context.Device = addressData;
		context.Endpoint = endpoint;
		context.Value = value;
		context.Owner = this;
		context.Handler = new GenericHandler();
		// As in SetMapping, the task is started and not kept, so the handler below is returned
		// while the write may still be pending.
		Task.Factory.StartNew(new Action(context.ApplyUintAttributeWrite));
		return context.Handler;
	}

	/// <summary>
	/// Toggles state through a bool; the matching GetDeviceTest reads it back through a
	/// FlagHandler.
	/// </summary>
	public GenericHandler SetDeviceTest(DeviceAddress addressData, bool enabled)
	{
		CommandMessage request = CommandFactory.uulndyhgrc(enabled);

		GenericHandler handle = new GenericHandler();
		OnResponse(request, addressData.tvtiittqqf, handle);
		return handle;
	}

	public FlagHandler GetDeviceTest(DeviceAddress addressData)
	{
		CommandMessage request = CommandFactory.uulndyhgrd();

		FlagHandler handle = new FlagHandler();
		OnResponse(request, addressData.tvtiittqqf, handle);
		return handle;
	}

	/// <summary>
	/// The locked flag is encoded by uulndyhgre; GetDeviceLock uses a separate factory method and
	/// an ebeasttkok handler to read it.
	/// </summary>
	public GenericHandler SetDeviceLock(DeviceAddress addressData, bool locked)
	{
		CommandMessage request = CommandFactory.uulndyhgre(locked);

		GenericHandler handle = new GenericHandler();
		OnResponse(request, addressData.tvtiittqqf, handle);
		return handle;
	}

	public ebeasttkok GetDeviceLock(DeviceAddress addressData)
	{
		CommandMessage request = CommandFactory.uulndyhgrf();

		ebeasttkok handle = new ebeasttkok();
		OnResponse(request, addressData.tvtiittqqf, handle);
		return handle;
	}

	/// <summary>
	/// The timeout value is forwarded without conversion, so its unit is whatever uulndyhgrg and
	/// the device expect.
	/// </summary>
	public GenericHandler SetDeviceTimeout(DeviceAddress addressData, uint timeout)
	{
		CommandMessage request = CommandFactory.uulndyhgrg(timeout);

		GenericHandler handle = new GenericHandler();
		OnResponse(request, addressData.tvtiittqqf, handle);
		return handle;
	}

	public CounterHandler2 GetDeviceTimeout(DeviceAddress addressData)
	{
		CommandMessage request = CommandFactory.uulndyhgrh();

		CounterHandler2 handle = new CounterHandler2();
		OnResponse(request, addressData.tvtiittqqf, handle);
		return handle;
	}

	public TimerHandler GetDeviceVersion(DeviceAddress addressData)
	{
		CommandMessage request = CommandFactory.uulndyhgri();

		TimerHandler handle = new TimerHandler();
		OnResponse(request, addressData.tvtiittqqf, handle);
		return handle;
	}

	public GenericHandler SetDeviceVersion(DeviceAddress addressData, uint version)
	{
		CommandMessage request = CommandFactory.uulndyhgrj(version);

		GenericHandler handle = new GenericHandler();
		OnResponse(request, addressData.tvtiittqqf, handle);
		return handle;
	}

	public ebeasttkow GetDeviceSerial(DeviceAddress addressData)
	{
		CommandMessage request = CommandFactory.uulndyhgrk();

		ebeasttkow handle = new ebeasttkow();
		OnResponse(request, addressData.tvtiittqqf, handle);
		return handle;
	}

	public GenericHandler SetDeviceSerial(DeviceAddress addressData, uint serial)
	{
		CommandMessage request = CommandFactory.uulndyhgrl(serial);

		GenericHandler handle = new GenericHandler();
		OnResponse(request, addressData.tvtiittqqf, handle);
		return handle;
	}

	public UIntResponseHandler GetDeviceName(DeviceAddress addressData)
	{
		CommandMessage request = CommandFactory.uulndyhgrm();

		UIntResponseHandler handle = new UIntResponseHandler();
		OnResponse(request, addressData.tvtiittqqf, handle);
		return handle;
	}

	/// <summary>
	/// Sends an AttributeValue through uulndyhgrn in one direct request, unlike SetMapping, which
	/// takes an endpoint and writes on a background task.
	/// </summary>
	public GenericHandler SetDeviceMapping(DeviceAddress addressData, AttributeValue value)
	{
		CommandMessage request = CommandFactory.uulndyhgrn(value);

		GenericHandler handle = new GenericHandler();
		OnResponse(request, addressData.tvtiittqqf, handle);
		return handle;
	}

	public BlockHandler GetDeviceMapping(DeviceAddress addressData)
	{
		CommandMessage request = CommandFactory.uulndyhgro();

		BlockHandler handle = new BlockHandler();
		OnResponse(request, addressData.tvtiittqqf, handle);
		return handle;
	}

	public ebeasttkot GetDeviceSchedule(DeviceAddress addressData)
	{
		CommandMessage request = CommandFactory.uulndyhgrp();

		ebeasttkot handle = new ebeasttkot();
		OnResponse(request, addressData.tvtiittqqf, handle);
		return handle;
	}

	public RecordResponseHandler GetDeviceLimits(DeviceAddress addressData)
	{
		CommandMessage request = CommandFactory.uulndyhgrq();

		RecordResponseHandler handle = new RecordResponseHandler();
		OnResponse(request, addressData.tvtiittqqf, handle);
		return handle;
	}

	/// <summary>
	/// SetDeviceRange and SetDeviceRange2 both take a ushort but use different factory methods,
	/// uulndyhgrr and uulndyhgrx, and are read back by different getters.
	/// </summary>
	public GenericHandler SetDeviceRange(DeviceAddress addressData, ushort range)
	{
		CommandMessage request = CommandFactory.uulndyhgrr(range);

		GenericHandler handle = new GenericHandler();
		OnResponse(request, addressData.tvtiittqqf, handle);
		return handle;
	}

	public IndexedResponseHandler GetDeviceRange(DeviceAddress addressData)
	{
		CommandMessage request = CommandFactory.uulndyhgrs();

		IndexedResponseHandler handle = new IndexedResponseHandler();
		OnResponse(request, addressData.tvtiittqqf, handle);
		return handle;
	}

	public GenericHandler SetDeviceMode(DeviceAddress addressData, bool mode)
	{
		CommandMessage request = CommandFactory.uulndyhgrt(mode);

		GenericHandler handle = new GenericHandler();
		OnResponse(request, addressData.tvtiittqqf, handle);
		return handle;
	}

	public StateHandler GetDeviceMode(DeviceAddress addressData)
	{
		CommandMessage request = CommandFactory.uulndyhgru();

		StateHandler handle = new StateHandler();
		OnResponse(request, addressData.tvtiittqqf, handle);
		return handle;
	}

	/// <summary>
	/// The InfoData2 object is passed whole to the factory; GetDeviceState reads it back through an
	/// ebeasttkor handler.
	/// </summary>
	public GenericHandler SetDeviceState(DeviceAddress addressData, InfoData2 state)
	{
		CommandMessage request = CommandFactory.uulndyhgrv(state);

		GenericHandler handle = new GenericHandler();
		OnResponse(request, addressData.tvtiittqqf, handle);
		return handle;
	}

	public ebeasttkor GetDeviceState(DeviceAddress addressData)
	{
		CommandMessage request = CommandFactory.uulndyhgrw();

		ebeasttkor handle = new ebeasttkor();
		OnResponse(request, addressData.tvtiittqqf, handle);
		return handle;
	}

	public GenericHandler SetDeviceRange2(DeviceAddress addressData, ushort range)
	{
		CommandMessage request = CommandFactory.uulndyhgrx(range);

		GenericHandler handle = new GenericHandler();
		OnResponse(request, addressData.tvtiittqqf, handle);
		return handle;
	}

	public ebeasttkos GetDeviceRange2(DeviceAddress addressData)
	{
		CommandMessage request = CommandFactory.uulndyhgry();

		ebeasttkos handle = new ebeasttkos();
		OnResponse(request, addressData.tvtiittqqf, handle);
		return handle;
	}

	/// <summary>
	/// Like SetDeviceState, the option object is passed whole, and DetailedResponseHandler is the
	/// handler used to read it back.
	/// </summary>
	public GenericHandler SetDeviceOption(DeviceAddress addressData, DetailData option)
	{
		CommandMessage request = CommandFactory.uulndyhgrz(option);

		GenericHandler handle = new GenericHandler();
		OnResponse(request, addressData.tvtiittqqf, handle);
		return handle;
	}

	public DetailedResponseHandler GetDeviceOption(DeviceAddress addressData)
	{
		CommandMessage request = CommandFactory.uulndyhgsa();

		DetailedResponseHandler handle = new DetailedResponseHandler();
		OnResponse(request, addressData.tvtiittqqf, handle);
		return handle;
	}

	public NetworkInfoHandler GetDeviceLinks(DeviceAddress addressData)
	{
		CommandMessage request = CommandFactory.uulndyhgsb();

		NetworkInfoHandler handle = new NetworkInfoHandler();
		OnResponse(request, addressData.tvtiittqqf, handle);
		return handle;
	}

	/// <summary>
	/// The priority is forwarded unchanged; GetPriority reads it back through an IdResponseHandler.
	/// </summary>
	public GenericHandler SetPriority(DeviceAddress addressData, ushort priority)
	{
		CommandMessage request = CommandFactory.uulndyhggx(priority);

		GenericHandler handle = new GenericHandler();
		OnResponse(request, addressData.tvtiittqqf, handle);
		return handle;
	}

	public IdResponseHandler GetPriority(DeviceAddress addressData)
	{
		CommandMessage request = CommandFactory.uulndyhggy();

		IdResponseHandler handle = new IdResponseHandler();
		OnResponse(request, addressData.tvtiittqqf, handle);
		return handle;
	}

	public ProfileHandler2 GetDeviceNodes(DeviceAddress addressData)
	{
		CommandMessage request = CommandFactory.uulndyhgsc();

		ProfileHandler2 handle = new ProfileHandler2();
		OnResponse(request, addressData.tvtiittqqf, handle);
		return handle;
	}

	public GenericHandler SetDelay(DeviceAddress addressData, uint delay)
	{
		CommandMessage request = CommandFactory.uulndyhggz(delay);

		GenericHandler handle = new GenericHandler();
		OnResponse(request, addressData.tvtiittqqf, handle);
		return handle;
	}

	public VersionHandler GetDelay(DeviceAddress addressData)
	{
		CommandMessage request = CommandFactory.uulndyhgha();

		VersionHandler handle = new VersionHandler();
		OnResponse(request, addressData.tvtiittqqf, handle);
		return handle;
	}

	/// <summary>
	/// The wrapper is used twice, once with Session inside the factory call and once as the
	/// SendPacket target, so both must describe the same device.
	/// </summary>
	public GenericHandler SetDuration(ClientDeviceWrapper addressData, uint duration)
	{
		CommandMessage request = CommandFactory.uulndyhghb(addressData, duration, Session);

		GenericHandler handle = new GenericHandler();
		SendPacket(addressData, request, handle);
		return handle;
	}

	/// <summary>
	/// Same routing as SetDuration: the factory gets the wrapper and Session, and SendPacket
	/// delivers the request to that wrapper.
	/// </summary>
	public TotalHandler GetDuration(ClientDeviceWrapper addressData)
	{
		CommandMessage request = CommandFactory.uulndyhghc(addressData, Session);

		TotalHandler handle = new TotalHandler();
		SendPacket(addressData, request, handle);
		return handle;
	}

	public GenericHandler SetInterval(DeviceAddress addressData, uint interval)
	{
		CommandMessage request = CommandFactory.uulndyhghd(interval);

		GenericHandler handle = new GenericHandler();
		OnResponse(request, addressData.tvtiittqqf, handle);
		return handle;
	}

	public RecordHandler GetInterval(DeviceAddress addressData)
	{
		CommandMessage request = CommandFactory.uulndyhghe();

		RecordHandler handle = new RecordHandler();
		OnResponse(request, addressData.tvtiittqqf, handle);
		return handle;
	}

	/// <summary>
	/// Follows the ClientDeviceWrapper pattern, with Session passed to uulndyhgup and the request
	/// sent through SendPacket.
	/// </summary>
	public SnapshotHandler GetEvents(ClientDeviceWrapper addressData)
	{
		CommandMessage request = CommandFactory.uulndyhgup(addressData, Session);

		SnapshotHandler handle = new SnapshotHandler();
		SendPacket(addressData, request, handle);
		return handle;
	}

	public OffsetHandler GetActions(DeviceAddress addressData)
	{
		CommandMessage request = CommandFactory.uulndyhghf();

		OffsetHandler handle = new OffsetHandler();
		OnResponse(request, addressData.tvtiittqqf, handle);
		return handle;
	}

	public GenericHandler SetThreshold(DeviceAddress addressData, ushort threshold)
	{
		CommandMessage request = CommandFactory.uulndyhghg(threshold);

		GenericHandler handle = new GenericHandler();
		OnResponse(request, addressData.tvtiittqqf, handle);
		return handle;
	}

	public RangeHandler GetThreshold(DeviceAddress addressData)
	{
		CommandMessage request = CommandFactory.uulndyhghh();

		RangeHandler handle = new RangeHandler();
		OnResponse(request, addressData.tvtiittqqf, handle);
		return handle;
	}

	/// <summary>
	/// The RangeInfo argument is forwarded whole to uulndyhghi; GetFilter reads the setting back
	/// through a LabelHandler.
	/// </summary>
	public GenericHandler SetFilter( DeviceAddress addressData, RangeInfo memberIndex)
	{
		CommandMessage request = CommandFactory.uulndyhghi(memberIndex);

		GenericHandler handle = new GenericHandler();
		OnResponse(request, addressData.tvtiittqqf, handle);
		return handle;
	}

	public LabelHandler GetFilter(DeviceAddress gdh)
	{
		CommandMessage request = CommandFactory.uulndyhghj();

		LabelHandler handle = new LabelHandler();
		OnResponse(request, gdh.tvtiittqqf, handle);
		return handle;
	}

	/// <summary>
	/// Takes a MessageTarget and sends through SendPacket rather than OnResponse, and builds the
	/// same command as SetMode2WithStatus.
	/// </summary>
	public GenericHandler SetMode2( MessageTarget addressData, LabelInfo value)
	{
		CommandMessage request = CommandFactory.uulndyhghk(value);

		GenericHandler handle = new GenericHandler();
		SendPacket(addressData, request, handle);
		return handle;
	}

	/// <summary>
	/// Identical request to SetMode2, but a StatusHandler3 receives the reply instead of a
	/// GenericHandler.
	/// </summary>
	public StatusHandler3 SetMode2WithStatus(MessageTarget addressData, LabelInfo value)
	{
		CommandMessage request = CommandFactory.uulndyhghk(value);

		StatusHandler3 handle = new StatusHandler3();
		SendPacket(addressData, request, handle);
		return handle;
	}

	public ActiveHandler GetMode(DeviceAddress addressData)
	{
		CommandMessage request = CommandFactory.uulndyhghl();

		ActiveHandler handle = new ActiveHandler();
		OnResponse(request, addressData.tvtiittqqf, handle);
		return handle;
	}

	public GenericHandler SetVisible(DeviceAddress addressData, bool visible)
	{
		CommandMessage request = CommandFactory.uulndyhghm(visible);

		GenericHandler handle = new GenericHandler();
		OnResponse(request, addressData.tvtiittqqf, handle);
		return handle;
	}

	public CodeHandler2 GetVisible(DeviceAddress addressData)
	{
		CommandMessage request = CommandFactory.uulndyhghn();

		CodeHandler2 handle = new CodeHandler2();
		OnResponse(request, addressData.tvtiittqqf, handle);
		return handle;
	}

	public GenericHandler SetOffset(DeviceAddress addressData, ushort offset)
	{
		CommandMessage request = CommandFactory.uulndyhgho(offset);

		GenericHandler handle = new GenericHandler();
		OnResponse(request, addressData.tvtiittqqf, handle);
		return handle;
	}

	public ebeasttkng GetOffset( DeviceAddress addressData)
	{
		CommandMessage request = CommandFactory.uulndyhghp();

		ebeasttkng handle = new ebeasttkng();
		OnResponse(request, addressData.tvtiittqqf, handle);
		return handle;
	}

	/// <summary>
	/// Only the bool is encoded; the address contributes just its tvtiittqqf value to OnResponse.
	/// </summary>
	public GenericHandler SetInverted( DeviceAddress unifiedDimmingInterfaceAddressData , bool inverted)
	{
		CommandMessage request = CommandFactory.uulndyhghq(inverted);

		GenericHandler handle = new GenericHandler();
		OnResponse(request, unifiedDimmingInterfaceAddressData.tvtiittqqf, handle);
		return handle;
	}

	/// <summary>
	/// Session is read at call time and passed to the factory together with the wrapper and
	/// counter, and SendPacket then targets the same wrapper.
	/// </summary>
	public GenericHandler SetCounter(ClientDeviceWrapper addressData, uint counter)
	{
		CommandMessage request = CommandFactory.uulndyhghr(addressData, counter, Session);

		GenericHandler handle = new GenericHandler();
		SendPacket(addressData, request, handle);
		return handle;
	}

	public CounterHandler GetCounter(ClientDeviceWrapper addressData)
	{
		CommandMessage request = CommandFactory.uulndyhght(addressData, Session);

		CounterHandler handle = new CounterHandler();
		SendPacket(addressData, request, handle);
		return handle;
	}

	public ebeasttkne GetMeter(DeviceAddress addressData)
	{
		CommandMessage request = CommandFactory.uulndyhggf();

		ebeasttkne handle = new ebeasttkne();
		OnResponse(request, addressData.tvtiittqqf, handle);
		return handle;
	}

	/// <summary>
	/// The ConfigValue is passed whole; GetReading reads it back through a ValueHandler.
	/// </summary>
	public GenericHandler SetReading(DeviceAddress addressData, ConfigValue value)
	{
		CommandMessage request = CommandFactory.uulndyhghu(value);

		GenericHandler handle = new GenericHandler();
		OnResponse(request, addressData.tvtiittqqf, handle);
		return handle;
	}

	public ValueHandler GetReading(DeviceAddress addressData)
	{
		CommandMessage request = CommandFactory.uulndyhghv();

		ValueHandler handle = new ValueHandler();
		OnResponse(request, addressData.tvtiittqqf, handle);
		return handle;
	}

	/// <summary>
	/// Unlike the other wrapper methods, which use SendPacket, this one goes through OnResponse
	/// using the wrapper's ymfttebkcr value; getFromController defaults to 0 and is forwarded
	/// unchanged.
	/// </summary>
	public ModeResponseHandler GetLogicInfo(ClientDeviceWrapper addressData, byte getFromController = 0)
	{
		CommandMessage request = CommandFactory.uulndyhgvi(addressData, Session, getFromController);

		ModeResponseHandler handle = new ModeResponseHandler();
		OnResponse(request, addressData.ymfttebkcr, handle);
		return handle;
	}

	/// <summary>
	/// Uses the same routing as GetLogicInfo, through ymfttebkcr and OnResponse, with only the
	/// wrapper and Session passed to the factory.
	/// </summary>
	public StatusResponseHandler GetLogicStatus(ClientDeviceWrapper addressData)
	{
		CommandMessage request = CommandFactory.uulndyhgvj(addressData, Session);

		StatusResponseHandler handle = new StatusResponseHandler();
		OnResponse(request, addressData.ymfttebkcr, handle);
		return handle;
	}

	public GenericHandler SetLogicTimeout(ClientDeviceWrapper addressData, uint timeout, ushort endpoint = 0)
	{
		// The config pairs the default value of the header type with an EndpointData built from
		// timeout and endpoint; when endpoint is omitted it is 0, so SetLogicTimeout(w, 500) sends
		// timeout 500 for endpoint 0.
		pjtbkeyevz config = new pjtbkeyevz(default(ProtocolEnums.TDistributedControllerConfigHeader), new EndpointData(timeout, endpoint));
		CommandMessage request = CommandFactory.uulndyhgvr(addressData, Session, config);

		GenericHandler handle = new GenericHandler();
		OnResponse(request, addressData.ymfttebkcr, handle);
		return handle;
	}

	/// <summary>
	/// Builds a NestedBlock by hand and sends it through SendWithHandler with the fixed flag word
	/// 64, instead of asking CommandFactory for a request.
	/// </summary>
	public GenericHandler SetLogicLamp(ClientDeviceWrapper addressData, pjtbkeyffk lampOptions, RouteOptions routeOptions, ushort first, ushort second)
	{
		GenericHandler handle = new GenericHandler();
		NestedBlock block = new NestedBlock();
		// second goes into mjreblaaqv and first into mjreblaaqw; the order of these assignments
		// does not matter, but swapping arguments at a call site swaps the fields.
		block.mjreblaaqv = second;
		block.mjreblaaqw = first;
		block.mjreblaaqx = lampOptions;
		block.mjreblaaqs = routeOptions;
		// mjreblaaqr and mjreblaaqq get fresh empty objects; they are the fields SetTriacMode
		// fills, so the lamp block carries them empty rather than null.
		block.mjreblaaqr = new RouteOptions();
		block.mjreblaaqq = new pjtbkeyffk();
		// The flag 64 is a bit SetTriacMode never sets, since that method only uses bits 1 through
		// 32.
		SendWithHandler(addressData, handle, block, 64);
		return handle;
	}

	/// <summary>
	/// Every argument after the wrapper is optional; each one that is supplied sets its own bit in
	/// flags and fills its field in the block, so the flag word tells the receiver which fields
	/// carry real values.
	/// </summary>
	public GenericHandler SetTriacMode(ClientDeviceWrapper addressData, ProtocolEnums.TTriacPhaseMode? phaseMode = null, ushort level = 65534, pjtbkeyffk lampOptions = null, RouteOptions routeOptions = null, ushort? first = null, ushort? second = null)
	{
		GenericHandler handle = new GenericHandler();
		// flags starts at zero so that it ends up with exactly one bit for each supplied argument.
		ushort flags = 0;
		NestedBlock block = new NestedBlock();
		if (phaseMode.HasValue)
		{
			flags |= 1;
			block.mjreblaaqo = phaseMode.Value;
		}
		// 65534 is the default that means the level was not supplied, so a caller who passes 65534
		// gets the same request as one who leaves level out.
		if (level != 65534)
		{
			flags |= 2;
			block.mjreblaaqp = level;
		}
		if (lampOptions != null)
		{
			flags |= 4;
			block.mjreblaaqq = lampOptions;
		}
		else
		{
			// When lampOptions is omitted the field still gets a new empty object, so it is never
			// null even though bit 4 stays clear.
			block.mjreblaaqq = new pjtbkeyffk();
		}
		if (routeOptions != null)
		{
			flags |= 8;
			block.mjreblaaqr = routeOptions;
		}
		else
		{
			// Same as above for routeOptions: an empty RouteOptions goes into the field and bit 8
			// stays clear.
			block.mjreblaaqr = new RouteOptions();
		}
		if (first.HasValue)
		{
			flags |= 16;
			block.mjreblaaqt = first.Value;
		}
		if (second.HasValue)
		{
			flags |= 32;
			block.mjreblaaqu = second.Value;
		}
		// mjreblaaqs and mjreblaaqx, the fields SetLogicLamp fills, are always reset to empty
		// objects here, because they play no part in a triac request.
		block.mjreblaaqs = new RouteOptions();
		block.mjreblaaqx = new pjtbkeyffk();
		// For example, phaseMode set, level 100 and first 5, with everything else omitted, gives
		// flags 1 | 2 | 16 = 19; with no optional arguments flags stays 0 and the block holds only
		// defaults.
		SendWithHandler(addressData, handle, block, flags);
		return handle;
	}
}
