/*
 * Four enums describe a device failure: its handling status, the symptom reported, the
 * measurements taken, and the diagnosed root cause. Member names are lower snake case, except for
 * embedded part labels such as Q1S, VbPri or k3150. No member has an explicit value, so each
 * counts from zero in declaration order. Inserting or reordering a member therefore renumbers
 * every member after it.
 */
namespace Oblania.Data.Entities.ProductionEntities
{
    /// <summary>
    /// Values run from 0 to 5: reported is 0, closed is 4 and processed_by_factory is 5.
    /// </summary>
    public enum DeviceFailureStatus
    {
        reported,
        shipping,
        received_at_factory,
        failure_analysis,
        closed,
        processed_by_factory,
    }

    /// <summary>
    /// unknown is 0, so a symptom left at its default value reads as unknown; lamp_wrong_brightness
    /// is 20.
    /// </summary>
    public enum DeviceFailureSymptom
    {
        unknown,
        other,
        single_site_flicker,
        single_site_off,
        single_site_wrong_color,
        whole_linear_flicker,
        whole_linear_wrong_color,
        whole_linear_magenta,
        whole_linear_blue,
        whole_linear_green,
        broken_tab,
        damaged_connector,
        lamp_wrong_color,
        lamp_flicker,
        delaminated_faceplate,
        keypad_not_responding_to_touch,
        doesnt_power_on,
        cant_communicate_or_discover,
        single_site_wrong_brightness,
        whole_linear_wrong_brightness,
        lamp_wrong_brightness,
    }

    /// <summary>
    /// Line and fuse checks come first, then transistor and diode checks named by pin pair, then Vb
    /// rail checks and discovery failures, then per-site blocks for sites 1 to 6; red_cap is last,
    /// at 65.
    /// </summary>
    public enum MeasurementType
    {
        line_power,
        line_to_Vhv,
        neutral_to_Vhv,
        ground_to_line,
        ground_to_neutral,
        open_fuse,
        Q1S_Q1D_body_diode,
        Q1D_Q1G_gate_shorted,
        Q1S_Vb_k3150_diode,
        ground_Q1G_zener,
        Q2S_Q2D_resistance,
        Q2S_Q2G_k3150_diode,
        Q3S_Q3D_body_diode,
        Q3S_Q3G_k3150_diode,
        Q3G_Q3D_voltage,
        VbPri_gnd_resistance,
        Vbsec_gnd_resistance,
        VbPri_voltage,
        VbSec_voltage,
        VbPri_gnd_shorted,
        Vbsec_gnd_shorted,
        couldnt_discover_linear,
        couldnt_discover_following_linear,
        /// <summary>
        /// The per-site OTP BIST failures take values 23 to 28, in site order.
        /// </summary>
        site1_otp_bist_fail,
        site2_otp_bist_fail,
        site3_otp_bist_fail,
        site4_otp_bist_fail,
        site5_otp_bist_fail,
        site6_otp_bist_fail,
        /// <summary>
        /// The forward-voltage entries run by color within each site, so site n, color c is at 29 +
        /// 4(n−1) + c, with c = 0 red, 1 green, 2 blue, 3 white; for example,
        /// site6_white_emitter_vf is 29 + 20 + 3 = 52.
        /// </summary>
        site1_red_emitter_vf,
        site1_green_emitter_vf,
        site1_blue_emitter_vf,
        site1_white_emitter_vf,
        site2_red_emitter_vf,
        site2_green_emitter_vf,
        site2_blue_emitter_vf,
        site2_white_emitter_vf,
        site3_red_emitter_vf,
        site3_green_emitter_vf,
        site3_blue_emitter_vf,
        site3_white_emitter_vf,
        site4_red_emitter_vf,
        site4_green_emitter_vf,
        site4_blue_emitter_vf,
        site4_white_emitter_vf,
        site5_red_emitter_vf,
        site5_green_emitter_vf,
        site5_blue_emitter_vf,
        site5_white_emitter_vf,
        site6_red_emitter_vf,
        site6_green_emitter_vf,
        site6_blue_emitter_vf,
        site6_white_emitter_vf,
        /// <summary>
        /// The power-limit entries for sites 1 to 6 are 53 to 58; the PLL-locked entries that
        /// follow are 59 to 64.
        /// </summary>
        site1_power_limit,
        site2_power_limit,
        site3_power_limit,
        site4_power_limit,
        site5_power_limit,
        site6_power_limit,
        site1_pll_locked,
        site2_pll_locked,
        site3_pll_locked,
        site4_pll_locked,
        site5_pll_locked,
        site6_pll_locked,
        red_cap,
    }

    /// <summary>
    /// undiagnosed is 0, the default value; the members run up to bist_file_not_found at 37.
    /// </summary>
    public enum DeviceFailureRootCause
    {
        undiagnosed,
        no_failure,
        bad_otp,
        corrupted_mtp,
        damaged_clamp,
        damaged_opto,
        bad_emitter,
        blown_fuse,
        failed_vb_sec_electrolytic_cap,
        failed_vb_sec_ceramic_cap,
        damaged_k3150_cathode,
        damaged_k3150,
        sigi_failure,
        sigo_failure,
        vb_sec_too_low,
        wrong_default_channel,
        failed_gphy_dcdc,
        red_capacitor,
        wrong_sig_diode,
        cold_solder_joint,
        incorrect_pcb_stackup,
        no_potting,
        failed_to_inspect,
        corrupt_mtp_power_limit,
        damaged_kl15,
        damaged_efm,
        damaged_g2_connector,
        broken_connector_tab,
        firmware_bug,
        failed_vb_pri_ceramic_cap,
        failed_emitter_board_ceramic_cap,
        line_neutral_switching,
        production_flow_error,
        buck_failure,
        pll_failure,
        mechanical_failure,
        manufacturing_defect,
        bist_file_not_found,
    }
}
