namespace TorbeRo.Explorer.Console.Properties
{
    using System;

    internal partial class Resources
    {

        internal static global::System.Drawing.Bitmap distribution_and_streaming_distribution
        {
            get
            {
                object obj = ResourceManager.GetObject("distribution_and_streaming_distribution", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap DistributionLogging
        {
            get
            {
                object obj = ResourceManager.GetObject("DistributionLogging", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap doubleLeftArrow
        {
            get
            {
                object obj = ResourceManager.GetObject("doubleLeftArrow", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap doubleRightArrow
        {
            get
            {
                object obj = ResourceManager.GetObject("doubleRightArrow", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap download
        {
            get
            {
                object obj = ResourceManager.GetObject("download", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap dreamhost_add
        {
            get
            {
                object obj = ResourceManager.GetObject("dreamhost_add", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap dreamhost_round
        {
            get
            {
                object obj = ResourceManager.GetObject("dreamhost_round", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap dreamhost16
        {
            get
            {
                object obj = ResourceManager.GetObject("dreamhost16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap dreamhost32
        {
            get
            {
                object obj = ResourceManager.GetObject("dreamhost32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap dunkel_add
        {
            get
            {
                object obj = ResourceManager.GetObject("dunkel_add", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap dunkel_panel
        {
            get
            {
                object obj = ResourceManager.GetObject("dunkel_panel", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap dunkel16
        {
            get
            {
                object obj = ResourceManager.GetObject("dunkel16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap dunkel32
        {
            get
            {
                object obj = ResourceManager.GetObject("dunkel32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap easyStorage_add
        {
            get
            {
                object obj = ResourceManager.GetObject("easyStorage_add", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap easyStorage_round
        {
            get
            {
                object obj = ResourceManager.GetObject("easyStorage_round", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap easyStorage16
        {
            get
            {
                object obj = ResourceManager.GetObject("easyStorage16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap easyStorage32
        {
            get
            {
                object obj = ResourceManager.GetObject("easyStorage32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap edit_condition
        {
            get
            {
                object obj = ResourceManager.GetObject("edit_condition", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap empry_chek
        {
            get
            {
                object obj = ResourceManager.GetObject("empry_chek", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap empty
        {
            get
            {
                object obj = ResourceManager.GetObject("empty", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap eq_chek
        {
            get
            {
                object obj = ResourceManager.GetObject("eq_chek", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap error
        {
            get
            {
                object obj = ResourceManager.GetObject("error", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap error1
        {
            get
            {
                object obj = ResourceManager.GetObject("error1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap euq_add
        {
            get
            {
                object obj = ResourceManager.GetObject("euq_add", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap euq_folder
        {
            get
            {
                object obj = ResourceManager.GetObject("euq_folder", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap euq_new
        {
            get
            {
                object obj = ResourceManager.GetObject("euq_new", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap euq_round
        {
            get
            {
                object obj = ResourceManager.GetObject("euq_round", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap exoscale_16
        {
            get
            {
                object obj = ResourceManager.GetObject("exoscale_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap exoscale_32
        {
            get
            {
                object obj = ResourceManager.GetObject("exoscale_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap exoscale_32_add
        {
            get
            {
                object obj = ResourceManager.GetObject("exoscale_32_add", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap exoscale_round
        {
            get
            {
                object obj = ResourceManager.GetObject("exoscale_round", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static string Expiration30DaysAfterIA
        {
            get
            {
                return ResourceManager.GetString("Expiration30DaysAfterIA", resourceCulture);
            }
        }

        internal static string ExpirationAfterIA
        {
            get
            {
                return ResourceManager.GetString("ExpirationAfterIA", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap favorite
        {
            get
            {
                object obj = ResourceManager.GetObject("favorite", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap favorite_add
        {
            get
            {
                object obj = ResourceManager.GetObject("favorite_add", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap favorite_list
        {
            get
            {
                object obj = ResourceManager.GetObject("favorite_list", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap favorite_list_disabled
        {
            get
            {
                object obj = ResourceManager.GetObject("favorite_list_disabled", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap filter
        {
            get
            {
                object obj = ResourceManager.GetObject("filter", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap final
        {
            get
            {
                object obj = ResourceManager.GetObject("final", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap folder
        {
            get
            {
                object obj = ResourceManager.GetObject("folder", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap folder_synch_32
        {
            get
            {
                object obj = ResourceManager.GetObject("folder_synch_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap FORWARD
        {
            get
            {
                object obj = ResourceManager.GetObject("FORWARD", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap FORWARD_DIZ
        {
            get
            {
                object obj = ResourceManager.GetObject("FORWARD_DIZ", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap ftp
        {
            get
            {
                object obj = ResourceManager.GetObject("ftp", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap ftp2
        {
            get
            {
                object obj = ResourceManager.GetObject("ftp2", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap ftp32
        {
            get
            {
                object obj = ResourceManager.GetObject("ftp32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap g_dock_add
        {
            get
            {
                object obj = ResourceManager.GetObject("g_dock_add", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap g_dock16
        {
            get
            {
                object obj = ResourceManager.GetObject("g_dock16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap g_dock32
        {
            get
            {
                object obj = ResourceManager.GetObject("g_dock32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap glacier_china_16
        {
            get
            {
                object obj = ResourceManager.GetObject("glacier_china_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap glacier_china_32
        {
            get
            {
                object obj = ResourceManager.GetObject("glacier_china_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap glacier_china_add
        {
            get
            {
                object obj = ResourceManager.GetObject("glacier_china_add", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap glacier_china_round
        {
            get
            {
                object obj = ResourceManager.GetObject("glacier_china_round", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap google
        {
            get
            {
                object obj = ResourceManager.GetObject("google", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap google_16
        {
            get
            {
                object obj = ResourceManager.GetObject("google_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap google_32
        {
            get
            {
                object obj = ResourceManager.GetObject("google_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap google_add
        {
            get
            {
                object obj = ResourceManager.GetObject("google_add", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap google16
        {
            get
            {
                object obj = ResourceManager.GetObject("google16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap gray_arrow_down
        {
            get
            {
                object obj = ResourceManager.GetObject("gray_arrow_down", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap gray_arrow_up
        {
            get
            {
                object obj = ResourceManager.GetObject("gray_arrow_up", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap green_add
        {
            get
            {
                object obj = ResourceManager.GetObject("green_add", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap green_round
        {
            get
            {
                object obj = ResourceManager.GetObject("green_round", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap green16
        {
            get
            {
                object obj = ResourceManager.GetObject("green16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap green32
        {
            get
            {
                object obj = ResourceManager.GetObject("green32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap haylix_round
        {
            get
            {
                object obj = ResourceManager.GetObject("haylix_round", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap haylix16
        {
            get
            {
                object obj = ResourceManager.GetObject("haylix16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap haylix32
        {
            get
            {
                object obj = ResourceManager.GetObject("haylix32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap haylix32_add
        {
            get
            {
                object obj = ResourceManager.GetObject("haylix32_add", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap HGST_16
        {
            get
            {
                object obj = ResourceManager.GetObject("HGST_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap HGST_16_round
        {
            get
            {
                object obj = ResourceManager.GetObject("HGST_16_round", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap HGST_32
        {
            get
            {
                object obj = ResourceManager.GetObject("HGST_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap HGST_32_add
        {
            get
            {
                object obj = ResourceManager.GetObject("HGST_32_add", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap hitachi_add32
        {
            get
            {
                object obj = ResourceManager.GetObject("hitachi_add32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap hitachi_round
        {
            get
            {
                object obj = ResourceManager.GetObject("hitachi_round", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap hitachi16
        {
            get
            {
                object obj = ResourceManager.GetObject("hitachi16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap hitachi32
        {
            get
            {
                object obj = ResourceManager.GetObject("hitachi32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap home_icon
        {
            get
            {
                object obj = ResourceManager.GetObject("home_icon", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap hostEurope_16
        {
            get
            {
                object obj = ResourceManager.GetObject("hostEurope_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap hostEurope_32
        {
            get
            {
                object obj = ResourceManager.GetObject("hostEurope_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap hostEurope_add_32
        {
            get
            {
                object obj = ResourceManager.GetObject("hostEurope_add_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap hostEurope_panel
        {
            get
            {
                object obj = ResourceManager.GetObject("hostEurope_panel", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap hp16
        {
            get
            {
                object obj = ResourceManager.GetObject("hp16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap hpcloud_round
        {
            get
            {
                object obj = ResourceManager.GetObject("hpcloud_round", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap hpcloud32
        {
            get
            {
                object obj = ResourceManager.GetObject("hpcloud32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap hpcloud32_add
        {
            get
            {
                object obj = ResourceManager.GetObject("hpcloud32_add", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap http
        {
            get
            {
                object obj = ResourceManager.GetObject("http", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap ice_16
        {
            get
            {
                object obj = ResourceManager.GetObject("ice_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap ice_32
        {
            get
            {
                object obj = ResourceManager.GetObject("ice_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap ice_round
        {
            get
            {
                object obj = ResourceManager.GetObject("ice_round", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap ice32_add
        {
            get
            {
                object obj = ResourceManager.GetObject("ice32_add", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap idc_fontier_32
        {
            get
            {
                object obj = ResourceManager.GetObject("idc_fontier_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap idc_frontier_16
        {
            get
            {
                object obj = ResourceManager.GetObject("idc_frontier_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap idc_frontier_add
        {
            get
            {
                object obj = ResourceManager.GetObject("idc_frontier_add", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap idc_frontier_round
        {
            get
            {
                object obj = ResourceManager.GetObject("idc_frontier_round", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap key
        {
            get
            {
                object obj = ResourceManager.GetObject("key", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static string lblChartCaptionLocations
        {
            get
            {
                return ResourceManager.GetString("lblChartCaptionLocations", resourceCulture);
            }
        }

        internal static string lblChartCaptionRequest
        {
            get
            {
                return ResourceManager.GetString("lblChartCaptionRequest", resourceCulture);
            }
        }

        internal static string lblChartCaptionTraffic
        {
            get
            {
                return ResourceManager.GetString("lblChartCaptionTraffic", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap left
        {
            get
            {
                object obj = ResourceManager.GetObject("left", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap left_check
        {
            get
            {
                object obj = ResourceManager.GetObject("left_check", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap left_over
        {
            get
            {
                object obj = ResourceManager.GetObject("left_over", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap left_pressed
        {
            get
            {
                object obj = ResourceManager.GetObject("left_pressed", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap leftr
        {
            get
            {
                object obj = ResourceManager.GetObject("leftr", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap leonovu_adds32
        {
            get
            {
                object obj = ResourceManager.GetObject("leonovu_adds32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap leonovus_round
        {
            get
            {
                object obj = ResourceManager.GetObject("leonovus_round", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap leonovus16
        {
            get
            {
                object obj = ResourceManager.GetObject("leonovus16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap leonovus32
        {
            get
            {
                object obj = ResourceManager.GetObject("leonovus32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap limit32
        {
            get
            {
                object obj = ResourceManager.GetObject("limit32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Windows.Forms.LinkArea linkAreaBetaExpiredMessage
        {
            get
            {
                object obj = ResourceManager.GetObject("linkAreaBetaExpiredMessage", resourceCulture);
                return ((global::System.Windows.Forms.LinkArea)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap logging
        {
            get
            {
                object obj = ResourceManager.GetObject("logging", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Icon mainicon
        {
            get
            {
                object obj = ResourceManager.GetObject("mainicon", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }

        internal static global::System.Drawing.Icon mainicon_free
        {
            get
            {
                object obj = ResourceManager.GetObject("mainicon_free", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }

        internal static global::System.Drawing.Icon mainicon_pro
        {
            get
            {
                object obj = ResourceManager.GetObject("mainicon_pro", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }

        internal static global::System.Drawing.Icon mainicon_pro_16x16
        {
            get
            {
                object obj = ResourceManager.GetObject("mainicon_pro_16x16", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap mainicon16
        {
            get
            {
                object obj = ResourceManager.GetObject("mainicon16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap mandic_add32
        {
            get
            {
                object obj = ResourceManager.GetObject("mandic_add32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap mandic_round
        {
            get
            {
                object obj = ResourceManager.GetObject("mandic_round", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap mandic16
        {
            get
            {
                object obj = ResourceManager.GetObject("mandic16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap mandic32
        {
            get
            {
                object obj = ResourceManager.GetObject("mandic32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap money
        {
            get
            {
                object obj = ResourceManager.GetObject("money", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap move1
        {
            get
            {
                object obj = ResourceManager.GetObject("move1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap move2
        {
            get
            {
                object obj = ResourceManager.GetObject("move2", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap my_comp
        {
            get
            {
                object obj = ResourceManager.GetObject("my_comp", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap netapp_add32
        {
            get
            {
                object obj = ResourceManager.GetObject("netapp_add32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap netapp_round
        {
            get
            {
                object obj = ResourceManager.GetObject("netapp_round", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap netapp16
        {
            get
            {
                object obj = ResourceManager.GetObject("netapp16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap netapp32
        {
            get
            {
                object obj = ResourceManager.GetObject("netapp32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap new_bucket
        {
            get
            {
                object obj = ResourceManager.GetObject("new_bucket", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap new_distribution
        {
            get
            {
                object obj = ResourceManager.GetObject("new_distribution", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap new_green_bucket
        {
            get
            {
                object obj = ResourceManager.GetObject("new_green_bucket", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap new_rule
        {
            get
            {
                object obj = ResourceManager.GetObject("new_rule", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap new_statement
        {
            get
            {
                object obj = ResourceManager.GetObject("new_statement", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap new_tab
        {
            get
            {
                object obj = ResourceManager.GetObject("new_tab", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap newfolder
        {
            get
            {
                object obj = ResourceManager.GetObject("newfolder", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap newVersion
        {
            get
            {
                object obj = ResourceManager.GetObject("newVersion", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap nifty_round
        {
            get
            {
                object obj = ResourceManager.GetObject("nifty_round", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap nifty16
        {
            get
            {
                object obj = ResourceManager.GetObject("nifty16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap nifty32
        {
            get
            {
                object obj = ResourceManager.GetObject("nifty32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap nifty32_add
        {
            get
            {
                object obj = ResourceManager.GetObject("nifty32_add", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap nirvanix
        {
            get
            {
                object obj = ResourceManager.GetObject("nirvanix", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap nirvanix_panel
        {
            get
            {
                object obj = ResourceManager.GetObject("nirvanix_panel", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap nirvanix32
        {
            get
            {
                object obj = ResourceManager.GetObject("nirvanix32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap nirvanix32_add
        {
            get
            {
                object obj = ResourceManager.GetObject("nirvanix32_add", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap not_eq
        {
            get
            {
                object obj = ResourceManager.GetObject("not_eq", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap numergy_round
        {
            get
            {
                object obj = ResourceManager.GetObject("numergy_round", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap numergy16
        {
            get
            {
                object obj = ResourceManager.GetObject("numergy16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap numergy32
        {
            get
            {
                object obj = ResourceManager.GetObject("numergy32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap numergy32_add
        {
            get
            {
                object obj = ResourceManager.GetObject("numergy32_add", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap ok
        {
            get
            {
                object obj = ResourceManager.GetObject("ok", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap ok1
        {
            get
            {
                object obj = ResourceManager.GetObject("ok1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap one_drive16
        {
            get
            {
                object obj = ResourceManager.GetObject("one_drive16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap one_drive16_round
        {
            get
            {
                object obj = ResourceManager.GetObject("one_drive16_round", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap one_drive32
        {
            get
            {
                object obj = ResourceManager.GetObject("one_drive32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap one_drive32_add
        {
            get
            {
                object obj = ResourceManager.GetObject("one_drive32_add", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap open
        {
            get
            {
                object obj = ResourceManager.GetObject("open", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap open_bracket
        {
            get
            {
                object obj = ResourceManager.GetObject("open_bracket", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap options
        {
            get
            {
                object obj = ResourceManager.GetObject("options", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap oracle_16
        {
            get
            {
                object obj = ResourceManager.GetObject("oracle_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap oracle_32
        {
            get
            {
                object obj = ResourceManager.GetObject("oracle_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap oracle_32_add
        {
            get
            {
                object obj = ResourceManager.GetObject("oracle_32_add", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
    }
}
