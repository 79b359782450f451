namespace WelviTro.GaltaVo.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10" +
        ".0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Normal")]
        public global::System.Windows.Forms.FormWindowState FrmXcCompetition_WindowState {
            get {
                return ((global::System.Windows.Forms.FormWindowState)(this["FrmXcCompetition_WindowState"]));
            }
            set {
                this["FrmXcCompetition_WindowState"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point FrmXcCompetition_Location {
            get {
                return ((global::System.Drawing.Point)(this["FrmXcCompetition_Location"]));
            }
            set {
                this["FrmXcCompetition_Location"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("750, 550")]
        public global::System.Drawing.Size FrmXcCompetition_ClientSize {
            get {
                return ((global::System.Drawing.Size)(this["FrmXcCompetition_ClientSize"]));
            }
            set {
                this["FrmXcCompetition_ClientSize"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public byte Position_type {
            get {
                return ((byte)(this["Position_type"]));
            }
            set {
                this["Position_type"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Last_competition_file {
            get {
                return ((string)(this["Last_competition_file"]));
            }
            set {
                this["Last_competition_file"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IgnoreMissingTracklogpointsInsideFirstTurnpoint {
            get {
                return ((bool)(this["IgnoreMissingTracklogpointsInsideFirstTurnpoint"]));
            }
            set {
                this["IgnoreMissingTracklogpointsInsideFirstTurnpoint"] = value;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://civlrankings.fai.org/FL.asmx")]
        public string org_fai_civlrankings_FLWS {
            get {
                return ((string)(this["org_fai_civlrankings_FLWS"]));
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"<nations>
  <nation name="""" code="""" />
  <nation name=""Afghanistan"" code=""AFG"" />
  <nation name=""Albania"" code=""ALB"" />
  <nation name=""Algeria"" code=""DZA"" />
  <nation name=""American Samoa"" code=""ASM"" />
  <nation name=""Andorra"" code=""AND"" />
  <nation name=""Angola"" code=""AGO"" />
  <nation name=""Anguilla"" code=""AIA"" />
  <nation name=""Antarctica"" code=""ATA"" />
  <nation name=""Antigua and Barbuda"" code=""ATG"" />
  <nation name=""Argentina"" code=""ARG"" />
  <nation name=""Armenia"" code=""ARM"" />
  <nation name=""Aruba"" code=""ABW"" />
  <nation name=""Australia"" code=""AUS"" />
  <nation name=""Austria"" code=""AUT"" />
  <nation name=""Azerbaijan"" code=""AZE"" />
  <nation name=""Bahamas"" code=""BHS"" />
  <nation name=""Bahrain"" code=""BHR"" />
  <nation name=""Bangladesh"" code=""BGD"" />
  <nation name=""Barbados"" code=""BRB"" />
  <nation name=""Belarus"" code=""BLR"" />
  <nation name=""Belgium"" code=""BEL"" />
  <nation name=""Belize"" code=""BLZ"" />
  <nation name=""Benin"" code=""BEN"" />
  <nation name=""Bermuda"" code=""BMU"" />
  <nation name=""Bhutan"" code=""BTN"" />
  <nation name=""Bolivia"" code=""BOL"" />
  <nation name=""Bosnia and Herzegovina"" code=""BIH"" />
  <nation name=""Botswana"" code=""BWA"" />
  <nation name=""Bouvet Island"" code=""BVT"" />
  <nation name=""Brazil"" code=""BRA"" />
  <nation name=""British Indian Ocean Territory"" code=""IOT"" />
  <nation name=""Brunei Darussalam"" code=""BRN"" />
  <nation name=""Bulgaria"" code=""BGR"" />
  <nation name=""Burkina Faso"" code=""BFA"" />
  <nation name=""Burundi"" code=""BDI"" />
  <nation name=""Cambodia"" code=""KHM"" />
  <nation name=""Cameroon"" code=""CMR"" />
  <nation name=""Canada"" code=""CAN"" />
  <nation name=""Cape Verde"" code=""CPV"" />
  <nation name=""Cayman Islands"" code=""CYM"" />
  <nation name=""Central African Republic"" code=""CAF"" />
  <nation name=""Chad"" code=""TCD"" />
  <nation name=""Chile"" code=""CHL"" />
  <nation name=""China, People's Republic of"" code=""CHN"" />
  <nation name=""Christmas Island"" code=""CXR"" />
  <nation name=""Cocos (Keeling) Islands"" code=""CCK"" />
  <nation name=""Colombia"" code=""COL"" />
  <nation name=""Comoros"" code=""COM"" />
  <nation name=""Congo, Republic of the"" code=""COG"" />
  <nation name=""Congo, The Democratic Republic Of The"" code=""COD"" />
  <nation name=""Cook Islands"" code=""COK"" />
  <nation name=""Costa Rica"" code=""CRI"" />
  <nation name=""Côte d'Ivoire"" code=""CIV"" />
  <nation name=""Croatia"" code=""HRV"" />
  <nation name=""Cuba"" code=""CUB"" />
  <nation name=""Cyprus"" code=""CYP"" />
  <nation name=""Czech Republic"" code=""CZE"" />
  <nation name=""Denmark"" code=""DNK"" />
  <nation name=""Djibouti"" code=""DJI"" />
  <nation name=""Dominica"" code=""DMA"" />
  <nation name=""Dominican Republic"" code=""DOM"" />
  <nation name=""Ecuador"" code=""ECU"" />
  <nation name=""Egypt"" code=""EGY"" />
  <nation name=""El Salvador"" code=""SLV"" />
  <nation name=""Equatorial Guinea"" code=""GNQ"" />
  <nation name=""Eritrea"" code=""ERI"" />
  <nation name=""Estonia"" code=""EST"" />
  <nation name=""Ethiopia"" code=""ETH"" />
  <nation name=""Falkland Islands"" code=""FLK"" />
  <nation name=""Faroe Islands"" code=""FRO"" />
  <nation name=""Fiji"" code=""FJI"" />
  <nation name=""Finland"" code=""FIN"" />
  <nation name=""France"" code=""FRA"" />
  <nation name=""French Guiana"" code=""GUF"" />
  <nation name=""French Polynesia"" code=""PYF"" />
  <nation name=""French Southern Territories"" code=""ATF"" />
  <nation name=""Gabon"" code=""GAB"" />
  <nation name=""Gambia"" code=""GMB"" />
  <nation name=""Georgia"" code=""GEO"" />
  <nation name=""Germany"" code=""DEU"" />
  <nation name=""Ghana"" code=""GHA"" />
  <nation name=""Gibraltar"" code=""GIB"" />
  <nation name=""Greece"" code=""GRC"" />
  <nation name=""Greenland"" code=""GRL"" />
  <nation name=""Grenada"" code=""GRD"" />
  <nation name=""Guadeloupe"" code=""GLP"" />
  <nation name=""Guam"" code=""GUM"" />
  <nation name=""Guatemala"" code=""GTM"" />
  <nation name=""Guinea"" code=""GIN"" />
  <nation name=""Guinea-Bissau"" code=""GNB"" />
  <nation name=""Guyana"" code=""GUY"" />
  <nation name=""Haiti"" code=""HTI"" />
  <nation name=""Heard Island and McDonald Islands"" code=""HMD"" />
  <nation name=""Honduras"" code=""HND"" />
  <nation name=""Hong Kong"" code=""HKG"" />
  <nation name=""Hungary"" code=""HUN"" />
  <nation name=""Iceland"" code=""ISL"" />
  <nation name=""India"" code=""IND"" />
  <nation name=""Indonesia"" code=""IDN"" />
  <nation name=""Iran, Islamic Republic of"" code=""IRN"" />
  <nation name=""Iraq"" code=""IRQ"" />
  <nation name=""Ireland"" code=""IRL"" />
  <nation name=""Israel"" code=""ISR"" />
  <nation name=""Italy"" code=""ITA"" />
  <nation name=""Jamaica"" code=""JAM"" />
  <nation name=""Japan"" code=""JPN"" />
  <nation name=""Jordan"" code=""JOR"" />
  <nation name=""Kazakhstan"" code=""KAZ"" />
  <nation name=""Kenya"" code=""KEN"" />
  <nation name=""Kiribati"" code=""KIR"" />
  <nation name=""Korea, Democratic People's Republic of"" code=""PRK"" />
  <nation name=""Korea, Republic of"" code=""KOR"" />
  <nation name=""Kuwait"" code=""KWT"" />
  <nation name=""Kyrgyzstan"" code=""KGZ"" />
  <nation name=""Lao People's Democratic Republic"" code=""LAO"" />
  <nation name=""Latvia"" code=""LVA"" />
  <nation name=""Lebanon"" code=""LBN"" />
  <nation name=""Lesotho"" code=""LSO"" />
  <nation name=""Liberia"" code=""LBR"" />
  <nation name=""Libyan Arab Jamahiriya"" code=""LBY"" />
  <nation name=""Liechtenstein"" code=""LIE"" />
  <nation name=""Lithuania"" code=""LTU"" />
  <nation name=""Luxembourg"" code=""LUX"" />
  <nation name=""Macao"" code=""MAC"" />
  <nation name=""Macedonia, The Former Yugoslav Republic of"" code=""MKD"" />
  <nation name=""Madagascar"" code=""MDG"" />
  <nation name=""Malawi"" code=""MWI"" />
  <nation name=""Malaysia"" code=""MYS"" />
  <nation name=""Maldives"" code=""MDV"" />
  <nation name=""Mali"" code=""MLI"" />
  <nation name=""Malta"" code=""MLT"" />
  <nation name=""Marshall Islands"" code=""MHL"" />
  <nation name=""Martinique"" code=""MTQ"" />
  <nation name=""Mauritania"" code=""MRT"" />
  <nation name=""Mauritius"" code=""MUS"" />
  <nation name=""Mayotte"" code=""MYT"" />
  <nation name=""Mexico"" code=""MEX"" />
  <nation name=""Micronesia, Federated States of"" code=""FSM"" />
  <nation name=""Moldova, Republic of"" code=""MDA"" />
  <nation name=""Monaco"" code=""MCO"" />
  <nation name=""Mongolia"" code=""MNG"" />
  <nation name=""Montenegro"" code=""MNE"" />
  <nation name=""Montserrat"" code=""MSR"" />
  <nation name=""Morocco"" code=""MAR"" />
  <nation name=""Mozambique"" code=""MOZ"" />
  <nation name=""Myanmar"" code=""MMR"" />
  <nation name=""Namibia"" code=""NAM"" />
  <nation name=""Nauru"" code=""NRU"" />
  <nation name=""Nepal"" code=""NPL"" />
  <nation name=""Netherlands"" code=""NLD"" />
  <nation name=""Netherlands Antilles"" code=""ANT"" />
  <nation name=""New Caledonia"" code=""NCL"" />
  <nation name=""New Zealand"" code=""NZL"" />
  <nation name=""Nicaragua"" code=""NIC"" />
  <nation name=""Niger"" code=""NER"" />
  <nation name=""Nigeria"" code=""NGA"" />
  <nation name=""Niue"" code=""NIU"" />
  <nation name=""Norfolk Island"" code=""NFK"" />
  <nation name=""Northern Mariana Islands"" code=""MNP"" />
  <nation name=""Norway"" code=""NOR"" />
  <nation name=""Oman"" code=""OMN"" />
  <nation name=""Pakistan"" code=""PAK"" />
  <nation name=""Palau"" code=""PLW"" />
  <nation name=""Panama"" code=""PAN"" />
  <nation name=""Papua New Guinea"" code=""PNG"" />
  <nation name=""Paraguay"" code=""PRY"" />
  <nation name=""Peru"" code=""PER"" />
  <nation name=""Philippines"" code=""PHL"" />
  <nation name=""Pitcairn"" code=""PCN"" />
  <nation name=""Poland"" code=""POL"" />
  <nation name=""Portugal"" code=""PRT"" />
  <nation name=""Puerto Rico"" code=""PRI"" />
  <nation name=""Qatar"" code=""QAT"" />
  <nation name=""Réunion"" code=""REU"" />
  <nation name=""Romania"" code=""ROU"" />
  <nation name=""Russian Federation"" code=""RUS"" />
  <nation name=""Rwanda"" code=""RWA"" />
  <nation name=""Saint Helena"" code=""SHN"" />
  <nation name=""Saint Kitts and Nevis"" code=""KNA"" />
  <nation name=""Saint Lucia"" code=""LCA"" />
  <nation name=""Saint Vincent and the Grenadines"" code=""VCT"" />
  <nation name=""Saint-Pierre and Miquelon"" code=""SPM"" />
  <nation name=""Samoa"" code=""WSM"" />
  <nation name=""San Marino"" code=""SMR"" />
  <nation name=""São Tomé and Príncipe"" code=""STP"" />
  <nation name=""Saudi Arabia"" code=""SAU"" />
  <nation name=""Senegal"" code=""SEN"" />
  <nation name=""Serbia"" code=""SRB"" />
  <nation name=""Serbia and Montenegro"" code=""SCG"" />
  <nation name=""Seychelles"" code=""SYC"" />
  <nation name=""Sierra Leone"" code=""SLE"" />
  <nation name=""Singapore"" code=""SGP"" />
  <nation name=""Slovakia"" code=""SVK"" />
  <nation name=""Slovenia"" code=""SVN"" />
  <nation name=""Solomon Islands"" code=""SLB"" />
  <nation name=""Somalia"" code=""SOM"" />
  <nation name=""South Africa"" code=""ZAF"" />
  <nation name=""South Georgia and the South Sandwich Islands"" code=""SGS"" />
  <nation name=""Spain"" code=""ESP"" />
  <nation name=""Sri Lanka"" code=""LKA"" />
  <nation name=""Sudan"" code=""SDN"" />
  <nation name=""Suriname"" code=""SUR"" />
  <nation name=""Svalbard and Jan Mayen"" code=""SJM"" />
  <nation name=""Swaziland"" code=""SWZ"" />
  <nation name=""Sweden"" code=""SWE"" />
  <nation name=""Switzerland"" code=""CHE"" />
  <nation name=""Syrian Arab Republic"" code=""SYR"" />
  <nation name=""Taiwan (Republic of China)"" code=""TWN"" />
  <nation name=""Tajikistan"" code=""TJK"" />
  <nation name=""Tanzania, United Republic Of"" code=""TZA"" />
  <nation name=""Thailand"" code=""THA"" />
  <nation name=""Timor-Leste"" code=""TLS"" />
  <nation name=""Togo"" code=""TGO"" />
  <nation name=""Tokelau"" code=""TKL"" />
  <nation name=""Tonga"" code=""TON"" />
  <nation name=""Trinidad and Tobago"" code=""TTO"" />
  <nation name=""Tunisia"" code=""TUN"" />
  <nation name=""Turkey"" code=""TUR"" />
  <nation name=""Turkmenistan"" code=""TKM"" />
  <nation name=""Turks and Caicos Islands"" code=""TCA"" />
  <nation name=""Tuvalu"" code=""TUV"" />
  <nation name=""Uganda"" code=""UGA"" />
  <nation name=""Ukraine"" code=""UKR"" />
  <nation name=""United Arab Emirates"" code=""ARE"" />
  <nation name=""United Kingdom"" code=""GBR"" />
  <nation name=""United States"" code=""USA"" />
  <nation name=""United States Minor Outlying Islands"" code=""UMI"" />
  <nation name=""unknown"" code="""" />
  <nation name=""Uruguay"" code=""URY"" />
  <nation name=""Uzbekistan"" code=""UZB"" />
  <nation name=""Vanuatu"" code=""VUT"" />
  <nation name=""Vatican City State"" code=""VAT"" />
  <nation name=""Venezuela"" code=""VEN"" />
  <nation name=""Viet Nam"" code=""VNM"" />
  <nation name=""Virgin Islands, British"" code=""VGB"" />
  <nation name=""Virgin Islands, U.S."" code=""VIR"" />
  <nation name=""Wallis and Futuna"" code=""WLF"" />
  <nation name=""Western Sahara"" code=""ESH"" />
  <nation name=""Yemen"" code=""YEM"" />
  <nation name=""Zambia"" code=""ZMB"" />
  <nation name=""Zimbabwe"" code=""ZWE"" />
</nations>")]
        public string Nations {
            get {
                return ((string)(this["Nations"]));
            }
            set {
                this["Nations"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Last_tracklog_folder {
            get {
                return ((string)(this["Last_tracklog_folder"]));
            }
            set {
                this["Last_tracklog_folder"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0.005")]
        public double TpRadiusErrorMargin {
            get {
                return ((double)(this["TpRadiusErrorMargin"]));
            }
            set {
                this["TpRadiusErrorMargin"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"SELECT 
tblPilot.*,
tblOrigin.natPk,
tblManufacturer.manPk,
tblGlider.gliFAIClass,
tblManufacturer.manName AS manManufacturer,
tblNation.natCode3 AS natNation,
tblOrigin.oriRegion,
tblOrigin.oriRegionShort,
tblGlider.gliName AS manGlider,
abs (tblPilot.pilSex-1) as sexFemale
FROM (tblNation RIGHT JOIN tblOrigin ON tblNation.natPk = tblOrigin.natPk) RIGHT JOIN (tblManufacturer RIGHT JOIN (tblGlider RIGHT JOIN tblPilot ON tblGlider.gliPk = tblPilot.gliPk) ON tblManufacturer.manPk = tblGlider.manPk) ON tblOrigin.oriPk = tblPilot.oriPk
ORDER BY tblPilot.pilCompetitionPlace;")]
        public string RaceDbTotalResQuery {
            get {
                return ((string)(this["RaceDbTotalResQuery"]));
            }
            set {
                this["RaceDbTotalResQuery"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"SELECT 
tblPilot.*,
null as pilCivlPilotId,
tblOrigin.natPk,
tblManufacturer.manPk,
tblGlider.gliFAIClass,
tblManufacturer.manName AS manManufacturer,
tblNation.natCode3 AS natNation,
tblOrigin.oriRegion,
tblOrigin.oriRegionShort,
tblGlider.gliName AS manGlider,
abs (tblPilot.pilSex-1) as sexFemale
FROM (tblNation RIGHT JOIN tblOrigin ON tblNation.natPk = tblOrigin.natPk) RIGHT JOIN (tblManufacturer RIGHT JOIN (tblGlider RIGHT JOIN tblPilot ON tblGlider.gliPk = tblPilot.gliPk) ON tblManufacturer.manPk = tblGlider.manPk) ON tblOrigin.oriPk = tblPilot.oriPk
ORDER BY tblPilot.pilCompetitionPlace;")]
        public string RaceDbTotalResQuery2000 {
            get {
                return ((string)(this["RaceDbTotalResQuery2000"]));
            }
            set {
                this["RaceDbTotalResQuery2000"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Last_wpt_file {
            get {
                return ((string)(this["Last_wpt_file"]));
            }
            set {
                this["Last_wpt_file"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool UseTracklogFilter {
            get {
                return ((bool)(this["UseTracklogFilter"]));
            }
            set {
                this["UseTracklogFilter"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::System.Drawing.Size FrmTask_ClientSize {
            get {
                return ((global::System.Drawing.Size)(this["FrmTask_ClientSize"]));
            }
            set {
                this["FrmTask_ClientSize"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Normal")]
        public global::System.Windows.Forms.FormWindowState FrmTask_WindowState {
            get {
                return ((global::System.Windows.Forms.FormWindowState)(this["FrmTask_WindowState"]));
            }
            set {
                this["FrmTask_WindowState"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::System.Drawing.Point FrmTask_Location {
            get {
                return ((global::System.Drawing.Point)(this["FrmTask_Location"]));
            }
            set {
                this["FrmTask_Location"] = value;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://fs.updates.example/prog/fs/LastVersionOfFs.asmx")]
        public string GaltaVo_org_tracklog_fs_LastVersionOfFs {
            get {
                return ((string)(this["GaltaVo_org_tracklog_fs_LastVersionOfFs"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://civlrankings.fai.org/FL.asmx")]
        public string FsXcCompetition_org_fai_civlrankings_FLWS {
            get {
                return ((string)(this["FsXcCompetition_org_fai_civlrankings_FLWS"]));
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1.5")]
        public double FrmTask_GAP_nom_time {
            get {
                return ((double)(this["FrmTask_GAP_nom_time"]));
            }
            set {
                this["FrmTask_GAP_nom_time"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("40")]
        public double FrmTask_GAP_nom_dist {
            get {
                return ((double)(this["FrmTask_GAP_nom_dist"]));
            }
            set {
                this["FrmTask_GAP_nom_dist"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("5")]
        public double FrmTask_GAP_min_dist {
            get {
                return ((double)(this["FrmTask_GAP_min_dist"]));
            }
            set {
                this["FrmTask_GAP_min_dist"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0.2")]
        public double FrmTask_GAP_nom_goal {
            get {
                return ((double)(this["FrmTask_GAP_nom_goal"]));
            }
            set {
                this["FrmTask_GAP_nom_goal"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double FrmTask_GAP_time_points_if_not_in_goal {
            get {
                return ((double)(this["FrmTask_GAP_time_points_if_not_in_goal"]));
            }
            set {
                this["FrmTask_GAP_time_points_if_not_in_goal"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double FrmTask_GAP_jump_the_gun_factor {
            get {
                return ((double)(this["FrmTask_GAP_jump_the_gun_factor"]));
            }
            set {
                this["FrmTask_GAP_jump_the_gun_factor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool FrmTask_GAP_use_distance_points {
            get {
                return ((bool)(this["FrmTask_GAP_use_distance_points"]));
            }
            set {
                this["FrmTask_GAP_use_distance_points"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool FrmTask_GAP_use_time_points {
            get {
                return ((bool)(this["FrmTask_GAP_use_time_points"]));
            }
            set {
                this["FrmTask_GAP_use_time_points"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool FrmTask_GAP_use_arrival_time_points {
            get {
                return ((bool)(this["FrmTask_GAP_use_arrival_time_points"]));
            }
            set {
                this["FrmTask_GAP_use_arrival_time_points"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool FrmTask_GAP_use_arrival_position_points {
            get {
                return ((bool)(this["FrmTask_GAP_use_arrival_position_points"]));
            }
            set {
                this["FrmTask_GAP_use_arrival_position_points"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool FrmTask_GAP_use_leading_points {
            get {
                return ((bool)(this["FrmTask_GAP_use_leading_points"]));
            }
            set {
                this["FrmTask_GAP_use_leading_points"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool FrmTask_GAP_use_departure_points {
            get {
                return ((bool)(this["FrmTask_GAP_use_departure_points"]));
            }
            set {
                this["FrmTask_GAP_use_departure_points"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool FrmTask_GAP_use_1000_points_for_max_day_quality {
            get {
                return ((bool)(this["FrmTask_GAP_use_1000_points_for_max_day_quality"]));
            }
            set {
                this["FrmTask_GAP_use_1000_points_for_max_day_quality"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Last_task_report_template {
            get {
                return ((string)(this["Last_task_report_template"]));
            }
            set {
                this["Last_task_report_template"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Last_comp_report_template {
            get {
                return ((string)(this["Last_comp_report_template"]));
            }
            set {
                this["Last_comp_report_template"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Last_comp_team_report_template {
            get {
                return ((string)(this["Last_comp_team_report_template"]));
            }
            set {
                this["Last_comp_team_report_template"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Last_participant_list_report_template {
            get {
                return ((string)(this["Last_participant_list_report_template"]));
            }
            set {
                this["Last_participant_list_report_template"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Last_GpsDump4_path {
            get {
                return ((string)(this["Last_GpsDump4_path"]));
            }
            set {
                this["Last_GpsDump4_path"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Last_tracklog_convert_folder {
            get {
                return ((string)(this["Last_tracklog_convert_folder"]));
            }
            set {
                this["Last_tracklog_convert_folder"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Last_tmr_template {
            get {
                return ((string)(this["Last_tmr_template"]));
            }
            set {
                this["Last_tmr_template"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Last_tkr_template {
            get {
                return ((string)(this["Last_tkr_template"]));
            }
            set {
                this["Last_tkr_template"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Last_cpr_template {
            get {
                return ((string)(this["Last_cpr_template"]));
            }
            set {
                this["Last_cpr_template"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Last_ptl_template {
            get {
                return ((string)(this["Last_ptl_template"]));
            }
            set {
                this["Last_ptl_template"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("default.jpg")]
        public string Background_image_file {
            get {
                return ((string)(this["Background_image_file"]));
            }
            set {
                this["Background_image_file"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point FrmTaskMap_Location {
            get {
                return ((global::System.Drawing.Point)(this["FrmTaskMap_Location"]));
            }
            set {
                this["FrmTaskMap_Location"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("750, 550")]
        public global::System.Drawing.Size FrmTaskMap_ClientSize {
            get {
                return ((global::System.Drawing.Size)(this["FrmTaskMap_ClientSize"]));
            }
            set {
                this["FrmTaskMap_ClientSize"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Normal")]
        public global::System.Windows.Forms.FormWindowState FrmTaskMap_WindowState {
            get {
                return ((global::System.Windows.Forms.FormWindowState)(this["FrmTaskMap_WindowState"]));
            }
            set {
                this["FrmTaskMap_WindowState"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool NewAssemblyVersion {
            get {
                return ((bool)(this["NewAssemblyVersion"]));
            }
            set {
                this["NewAssemblyVersion"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int FrmXcCompetition_ctr_UcTasks_ctr_main_split_SplitterDistance {
            get {
                return ((int)(this["FrmXcCompetition_ctr_UcTasks_ctr_main_split_SplitterDistance"]));
            }
            set {
                this["FrmXcCompetition_ctr_UcTasks_ctr_main_split_SplitterDistance"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Last_lgr_template {
            get {
                return ((string)(this["Last_lgr_template"]));
            }
            set {
                this["Last_lgr_template"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowTaskMap {
            get {
                return ((bool)(this["ShowTaskMap"]));
            }
            set {
                this["ShowTaskMap"] = value;
            }
        }
    }
}
