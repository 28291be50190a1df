  public class ControllerCommands {
    /// <summary>
    /// Numeric values are the command codes sent on the wire and are not in declaration order;
    /// changing one changes what the device receives.
    /// </summary>
    public enum CommandCode {
      Default = 268, // Default
      Enable = 269, // Enable interface
      Disable = 270, // Disable interface
      Clear = 271, // Clear reason for disablement
      SelectiveAck = 273, // Enable/disable selective acknowledgement mode
      /// <summary>
      /// Declared out of numeric order; the value, not the position, is what matters.
      /// </summary>
      BoundRetries = 266, // Bounded # of retries on frame errors
      NoAutoStart = 208,
      HandlerTimeouts = 112, // Set state timeout for manifesting as connecting state
      RoutingMaxCosts = 134, // Set maximum cost factors for allowing a route request
      RoutingChildGrace = 150, // Set grace period for child to rebeacon before being dropped from neighbor table
      RoutingGraceMaxRetries = 166, // Set maximum number of times to send rebeacon requests before dropping child
      NetworkChannel = 70,
      IdentificationON = 94,
      FrameRetries = 262,
      AllSleep = 324, // Put all devices in network into sleep state
      AllWake = 326, // Wake all devices in networkfrom sleep state
      FrequencyHop = 572, // Enable frequency hopping on the interface
      AttenuationSetChannel = 574,
      AttenuationSetNearFarMargins = 598, // Set protection margins for distant and nearby range calculations
      AttenuationSetFilterWeight = 656, // Set EMA filter weights for pathloss history filtering
    }
  }
