namespace WelviTro.FsFsdb.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.10.0.0")]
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
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"<nations>
	<nation name=""unknown"" ISO3166_1_a3=""---"" code=""---"" />
	<nation name=""Afghanistan"" ISO3166_1_a3=""AFG"" code=""AFG"" />
	<nation name=""Albania"" ISO3166_1_a3=""ALB"" code=""ALB"" />
	<nation name=""Algeria"" ISO3166_1_a3=""DZA"" code=""ALG"" />
	<nation name=""Andorra"" ISO3166_1_a3=""AND"" code=""AND"" />
	<nation name=""Angola"" ISO3166_1_a3=""AGO"" code=""ANG"" />
	<nation name=""Antigua and Barbuda"" ISO3166_1_a3=""ATG"" code=""ANT"" />
	<nation name=""Argentina"" ISO3166_1_a3=""ARG"" code=""ARG"" />
	<nation name=""Armenia"" ISO3166_1_a3=""ARM"" code=""ARM"" />
	<nation name=""Australia"" ISO3166_1_a3=""AUS"" code=""AUS"" />
	<nation name=""Austria"" ISO3166_1_a3=""AUT"" code=""AUT"" />
	<nation name=""Azerbaijan"" ISO3166_1_a3=""AZE"" code=""AZE"" />
	<nation name=""Bahamas"" ISO3166_1_a3=""BHS"" code=""BAH"" />
	<nation name=""Bahrain"" ISO3166_1_a3=""BHR"" code=""BHR"" />
	<nation name=""Bangladesh"" ISO3166_1_a3=""BGD"" code=""BAN"" />
	<nation name=""Barbados"" ISO3166_1_a3=""BRB"" code=""BAR"" />
	<nation name=""Belarus"" ISO3166_1_a3=""BLR"" code=""BLR"" />
	<nation name=""Belgium"" ISO3166_1_a3=""BEL"" code=""BEL"" />
	<nation name=""Belize"" ISO3166_1_a3=""BLZ"" code=""BIZ"" />
	<nation name=""Benin"" ISO3166_1_a3=""BEN"" code=""BEN"" />
	<nation name=""Bhutan"" ISO3166_1_a3=""BTN"" code=""BHU"" />
	<nation name=""Bolivia"" ISO3166_1_a3=""BOL"" code=""BOL"" />
	<nation name=""Bosnia and Herzegovina"" ISO3166_1_a3=""BIH"" code=""BIH"" />
	<nation name=""Botswana"" ISO3166_1_a3=""BWA"" code=""BOT"" />
	<nation name=""Brazil"" ISO3166_1_a3=""BRA"" code=""BRA"" />
	<nation name=""Brunei"" ISO3166_1_a3=""BRN"" code=""BRU"" />
	<nation name=""Bulgaria"" ISO3166_1_a3=""BGR"" code=""BUL"" />
	<nation name=""Burkina Faso"" ISO3166_1_a3=""BFA"" code=""BUR"" />
	<nation name=""Burundi"" ISO3166_1_a3=""BDI"" code=""BDI"" />
	<nation name=""Cambodia"" ISO3166_1_a3=""KHM"" code=""CAM"" />
	<nation name=""Cameroon"" ISO3166_1_a3=""CMR"" code=""CMR"" />
	<nation name=""Canada"" ISO3166_1_a3=""CAN"" code=""CAN"" />
	<nation name=""Cape Verde"" ISO3166_1_a3=""CPV"" code=""CPV"" />
	<nation name=""Central African Republic"" ISO3166_1_a3=""CAF"" code=""CAF"" />
	<nation name=""Chad"" ISO3166_1_a3=""TCD"" code=""CHA"" />
	<nation name=""Chile"" ISO3166_1_a3=""CHL"" code=""CHI"" />
	<nation name=""China"" ISO3166_1_a3=""CHN"" code=""CHN"" />
	<nation name=""Colombia"" ISO3166_1_a3=""COL"" code=""COL"" />
	<nation name=""Comoros"" ISO3166_1_a3=""COM"" code=""COM"" />
	<nation name=""Costa Rica"" ISO3166_1_a3=""CRI"" code=""CRC"" />
	<nation name=""Croatia"" ISO3166_1_a3=""HRV"" code=""CRO"" />
	<nation name=""Cuba"" ISO3166_1_a3=""CUB"" code=""CUB"" />
	<nation name=""Cyprus"" ISO3166_1_a3=""CYP"" code=""CYP"" />
	<nation name=""Czechia"" ISO3166_1_a3=""CZE"" code=""CZE"" />
	<nation name=""Denmark"" ISO3166_1_a3=""DNK"" code=""DEN"" />
	<nation name=""Djibouti"" ISO3166_1_a3=""DJI"" code=""DJI"" />
	<nation name=""Dominica"" ISO3166_1_a3=""DMA"" code=""DMA"" />
	<nation name=""Dominican Republic"" ISO3166_1_a3=""DOM"" code=""DOM"" />
	<nation name=""DR Congo"" ISO3166_1_a3=""COD"" code=""COD"" />
	<nation name=""Ecuador"" ISO3166_1_a3=""ECU"" code=""ECU"" />
	<nation name=""Egypt"" ISO3166_1_a3=""EGY"" code=""EGY"" />
	<nation name=""El Salvador"" ISO3166_1_a3=""SLV"" code=""ESA"" />
	<nation name=""Equatorial Guinea"" ISO3166_1_a3=""GNQ"" code=""GEQ"" />
	<nation name=""Eritrea"" ISO3166_1_a3=""ERI"" code=""ERI"" />
	<nation name=""Estonia"" ISO3166_1_a3=""EST"" code=""EST"" />
	<nation name=""Eswatini"" ISO3166_1_a3=""SWZ"" code=""SWZ"" />
	<nation name=""Ethiopia"" ISO3166_1_a3=""ETH"" code=""ETH"" />
	<nation name=""Fiji"" ISO3166_1_a3=""FJI"" code=""FIJ"" />
	<nation name=""Finland"" ISO3166_1_a3=""FIN"" code=""FIN"" />
	<nation name=""France"" ISO3166_1_a3=""FRA"" code=""FRA"" />
	<nation name=""Gabon"" ISO3166_1_a3=""GAB"" code=""GAB"" />
	<nation name=""Gambia"" ISO3166_1_a3=""GMB"" code=""GAM"" />
	<nation name=""Georgia"" ISO3166_1_a3=""GEO"" code=""GEO"" />
	<nation name=""Germany"" ISO3166_1_a3=""DEU"" code=""GER"" />
	<nation name=""Ghana"" ISO3166_1_a3=""GHA"" code=""GHA"" />
	<nation name=""Greece"" ISO3166_1_a3=""GRC"" code=""GRE"" />
	<nation name=""Grenada"" ISO3166_1_a3=""GRD"" code=""GRN"" />
	<nation name=""Guatemala"" ISO3166_1_a3=""GTM"" code=""GUA"" />
	<nation name=""Guinea"" ISO3166_1_a3=""GIN"" code=""GUI"" />
	<nation name=""Guinea-Bissau"" ISO3166_1_a3=""GNB"" code=""GBS"" />
	<nation name=""Guyana"" ISO3166_1_a3=""GUY"" code=""GUY"" />
	<nation name=""Haiti"" ISO3166_1_a3=""HTI"" code=""HAI"" />
	<nation name=""Honduras"" ISO3166_1_a3=""HND"" code=""HON"" />
	<nation name=""Hungary"" ISO3166_1_a3=""HUN"" code=""HUN"" />
	<nation name=""Iceland"" ISO3166_1_a3=""ISL"" code=""ISL"" />
	<nation name=""India"" ISO3166_1_a3=""IND"" code=""IND"" />
	<nation name=""Indonesia"" ISO3166_1_a3=""IDN"" code=""INA"" />
	<nation name=""Iran"" ISO3166_1_a3=""IRN"" code=""IRI"" />
	<nation name=""Iraq"" ISO3166_1_a3=""IRQ"" code=""IRQ"" />
	<nation name=""Ireland"" ISO3166_1_a3=""IRL"" code=""IRL"" />
	<nation name=""Israel"" ISO3166_1_a3=""ISR"" code=""ISR"" />
	<nation name=""Italy"" ISO3166_1_a3=""ITA"" code=""ITA"" />
	<nation name=""Ivory Coast"" ISO3166_1_a3=""CIV"" code=""CIV"" />
	<nation name=""Jamaica"" ISO3166_1_a3=""JAM"" code=""JAM"" />
	<nation name=""Japan"" ISO3166_1_a3=""JPN"" code=""JPN"" />
	<nation name=""Jordan"" ISO3166_1_a3=""JOR"" code=""JOR"" />
	<nation name=""Kazakhstan"" ISO3166_1_a3=""KAZ"" code=""KAZ"" />
	<nation name=""Kenya"" ISO3166_1_a3=""KEN"" code=""KEN"" />
	<nation name=""Kiribati"" ISO3166_1_a3=""KIR"" code=""KIR"" />
	<nation name=""Kuwait"" ISO3166_1_a3=""KWT"" code=""KUW"" />
	<nation name=""Kyrgyzstan"" ISO3166_1_a3=""KGZ"" code=""KGZ"" />
	<nation name=""Laos"" ISO3166_1_a3=""LAO"" code=""LAO"" />
	<nation name=""Latvia"" ISO3166_1_a3=""LVA"" code=""LAT"" />
	<nation name=""Lebanon"" ISO3166_1_a3=""LBN"" code=""LBN"" />
	<nation name=""Lesotho"" ISO3166_1_a3=""LSO"" code=""LES"" />
	<nation name=""Liberia"" ISO3166_1_a3=""LBR"" code=""LBR"" />
	<nation name=""Libya"" ISO3166_1_a3=""LBY"" code=""LBA"" />
	<nation name=""Liechtenstein"" ISO3166_1_a3=""LIE"" code=""LIE"" />
	<nation name=""Lithuania"" ISO3166_1_a3=""LTU"" code=""LTU"" />
	<nation name=""Luxembourg"" ISO3166_1_a3=""LUX"" code=""LUX"" />
	<nation name=""Madagascar"" ISO3166_1_a3=""MDG"" code=""MAD"" />
	<nation name=""Malawi"" ISO3166_1_a3=""MWI"" code=""MAW"" />
	<nation name=""Malaysia"" ISO3166_1_a3=""MYS"" code=""MAS"" />
	<nation name=""Maldives"" ISO3166_1_a3=""MDV"" code=""MDV"" />
	<nation name=""Mali"" ISO3166_1_a3=""MLI"" code=""MLI"" />
	<nation name=""Malta"" ISO3166_1_a3=""MLT"" code=""MLT"" />
	<nation name=""Marshall Islands"" ISO3166_1_a3=""MHL"" code=""MHL"" />
	<nation name=""Mauritania"" ISO3166_1_a3=""MRT"" code=""MTN"" />
	<nation name=""Mauritius"" ISO3166_1_a3=""MUS"" code=""MRI"" />
	<nation name=""Mexico"" ISO3166_1_a3=""MEX"" code=""MEX"" />
	<nation name=""Micronesia"" ISO3166_1_a3=""FSM"" code=""FSM"" />
	<nation name=""Moldova"" ISO3166_1_a3=""MDA"" code=""MDA"" />
	<nation name=""Monaco"" ISO3166_1_a3=""MCO"" code=""MON"" />
	<nation name=""Mongolia"" ISO3166_1_a3=""MNG"" code=""MGL"" />
	<nation name=""Montenegro"" ISO3166_1_a3=""MNE"" code=""MNE"" />
	<nation name=""Morocco"" ISO3166_1_a3=""MAR"" code=""MAR"" />
	<nation name=""Mozambique"" ISO3166_1_a3=""MOZ"" code=""MOZ"" />
	<nation name=""Myanmar"" ISO3166_1_a3=""MMR"" code=""MYA"" />
	<nation name=""Namibia"" ISO3166_1_a3=""NAM"" code=""NAM"" />
	<nation name=""Nauru"" ISO3166_1_a3=""NRU"" code=""NRU"" />
	<nation name=""Nepal"" ISO3166_1_a3=""NPL"" code=""NEP"" />
	<nation name=""Netherlands"" ISO3166_1_a3=""NLD"" code=""NED"" />
	<nation name=""New Zealand"" ISO3166_1_a3=""NZL"" code=""NZL"" />
	<nation name=""Nicaragua"" ISO3166_1_a3=""NIC"" code=""NCA"" />
	<nation name=""Niger"" ISO3166_1_a3=""NER"" code=""NIG"" />
	<nation name=""Nigeria"" ISO3166_1_a3=""NGA"" code=""NGR"" />
	<nation name=""North Korea"" ISO3166_1_a3=""PRK"" code=""PRK"" />
	<nation name=""North Macedonia"" ISO3166_1_a3=""MKD"" code=""MKD"" />
	<nation name=""Norway"" ISO3166_1_a3=""NOR"" code=""NOR"" />
	<nation name=""Oman"" ISO3166_1_a3=""OMN"" code=""OMA"" />
	<nation name=""Pakistan"" ISO3166_1_a3=""PAK"" code=""PAK"" />
	<nation name=""Palau"" ISO3166_1_a3=""PLW"" code=""PLW"" />
	<nation name=""Panama"" ISO3166_1_a3=""PAN"" code=""PAN"" />
	<nation name=""Papua New Guinea"" ISO3166_1_a3=""PNG"" code=""PNG"" />
	<nation name=""Paraguay"" ISO3166_1_a3=""PRY"" code=""PAR"" />
	<nation name=""Peru"" ISO3166_1_a3=""PER"" code=""PER"" />
	<nation name=""Philippines"" ISO3166_1_a3=""PHL"" code=""PHI"" />
	<nation name=""Poland"" ISO3166_1_a3=""POL"" code=""POL"" />
	<nation name=""Portugal"" ISO3166_1_a3=""PRT"" code=""POR"" />
	<nation name=""Qatar"" ISO3166_1_a3=""QAT"" code=""QAT"" />
	<nation name=""Republic of the Congo"" ISO3166_1_a3=""COG"" code=""CGO"" />
	<nation name=""Romania"" ISO3166_1_a3=""ROU"" code=""ROU"" />
	<nation name=""Russia"" ISO3166_1_a3=""RUS"" code=""RUS"" />
	<nation name=""Rwanda"" ISO3166_1_a3=""RWA"" code=""RWA"" />
	<nation name=""Saint Kitts and Nevis"" ISO3166_1_a3=""KNA"" code=""SKN"" />
	<nation name=""Saint Lucia"" ISO3166_1_a3=""LCA"" code=""LCA"" />
	<nation name=""Saint Vincent and the Grenadines"" ISO3166_1_a3=""VCT"" code=""VIN"" />
	<nation name=""Samoa"" ISO3166_1_a3=""WSM"" code=""SAM"" />
	<nation name=""San Marino"" ISO3166_1_a3=""SMR"" code=""SMR"" />
	<nation name=""São Tomé and Príncipe"" ISO3166_1_a3=""STP"" code=""STP"" />
	<nation name=""Saudi Arabia"" ISO3166_1_a3=""SAU"" code=""KSA"" />
	<nation name=""Senegal"" ISO3166_1_a3=""SEN"" code=""SEN"" />
	<nation name=""Serbia"" ISO3166_1_a3=""SRB"" code=""SRB"" />
	<nation name=""Seychelles"" ISO3166_1_a3=""SYC"" code=""SEY"" />
	<nation name=""Sierra Leone"" ISO3166_1_a3=""SLE"" code=""SLE"" />
	<nation name=""Singapore"" ISO3166_1_a3=""SGP"" code=""SGP"" />
	<nation name=""Slovakia"" ISO3166_1_a3=""SVK"" code=""SVK"" />
	<nation name=""Slovenia"" ISO3166_1_a3=""SVN"" code=""SLO"" />
	<nation name=""Solomon Islands"" ISO3166_1_a3=""SLB"" code=""SOL"" />
	<nation name=""Somalia"" ISO3166_1_a3=""SOM"" code=""SOM"" />
	<nation name=""South Africa"" ISO3166_1_a3=""ZAF"" code=""RSA"" />
	<nation name=""South Korea"" ISO3166_1_a3=""KOR"" code=""KOR"" />
	<nation name=""South Sudan"" ISO3166_1_a3=""SSD"" code=""SSD"" />
	<nation name=""Spain"" ISO3166_1_a3=""ESP"" code=""ESP"" />
	<nation name=""Sri Lanka"" ISO3166_1_a3=""LKA"" code=""SRI"" />
	<nation name=""Sudan"" ISO3166_1_a3=""SDN"" code=""SUD"" />
	<nation name=""Suriname"" ISO3166_1_a3=""SUR"" code=""SUR"" />
	<nation name=""Sweden"" ISO3166_1_a3=""SWE"" code=""SWE"" />
	<nation name=""Switzerland"" ISO3166_1_a3=""CHE"" code=""SUI"" />
	<nation name=""Syria"" ISO3166_1_a3=""SYR"" code=""SYR"" />
	<nation name=""Tajikistan"" ISO3166_1_a3=""TJK"" code=""TJK"" />
	<nation name=""Tanzania"" ISO3166_1_a3=""TZA"" code=""TAN"" />
	<nation name=""Thailand"" ISO3166_1_a3=""THA"" code=""THA"" />
	<nation name=""Timor-Leste"" ISO3166_1_a3=""TLS"" code=""TLS"" />
	<nation name=""Togo"" ISO3166_1_a3=""TGO"" code=""TOG"" />
	<nation name=""Tonga"" ISO3166_1_a3=""TON"" code=""TGA"" />
	<nation name=""Trinidad and Tobago"" ISO3166_1_a3=""TTO"" code=""TTO"" />
	<nation name=""Tunisia"" ISO3166_1_a3=""TUN"" code=""TUN"" />
	<nation name=""Turkey"" ISO3166_1_a3=""TUR"" code=""TUR"" />
	<nation name=""Turkmenistan"" ISO3166_1_a3=""TKM"" code=""TKM"" />
	<nation name=""Tuvalu"" ISO3166_1_a3=""TUV"" code=""TUV"" />
	<nation name=""Uganda"" ISO3166_1_a3=""UGA"" code=""UGA"" />
	<nation name=""Ukraine"" ISO3166_1_a3=""UKR"" code=""UKR"" />
	<nation name=""United Arab Emirates"" ISO3166_1_a3=""ARE"" code=""UAE"" />
	<nation name=""United Kingdom"" ISO3166_1_a3=""GBR"" code=""GBR"" />
	<nation name=""United States"" ISO3166_1_a3=""USA"" code=""USA"" />
	<nation name=""Uruguay"" ISO3166_1_a3=""URY"" code=""URU"" />
	<nation name=""Uzbekistan"" ISO3166_1_a3=""UZB"" code=""UZB"" />
	<nation name=""Vanuatu"" ISO3166_1_a3=""VUT"" code=""VAN"" />
	<nation name=""Vatican City"" ISO3166_1_a3=""VAT"" code="""" />
	<nation name=""Venezuela"" ISO3166_1_a3=""VEN"" code=""VEN"" />
	<nation name=""Vietnam"" ISO3166_1_a3=""VNM"" code=""VIE"" />
	<nation name=""Yemen"" ISO3166_1_a3=""YEM"" code=""YEM"" />
	<nation name=""Zambia"" ISO3166_1_a3=""ZMB"" code=""ZAM"" />
	<nation name=""Zimbabwe"" ISO3166_1_a3=""ZWE"" code=""ZIM"" />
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
        public string Last_ctr_template {
            get {
                return ((string)(this["Last_ctr_template"]));
            }
            set {
                this["Last_ctr_template"] = value;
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
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Last_results_file {
            get {
                return ((string)(this["Last_results_file"]));
            }
            set {
                this["Last_results_file"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Last_ttr_template {
            get {
                return ((string)(this["Last_ttr_template"]));
            }
            set {
                this["Last_ttr_template"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool CreateTimeGraphFile {
            get {
                return ((bool)(this["CreateTimeGraphFile"]));
            }
            set {
                this["CreateTimeGraphFile"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool OutputHtml {
            get {
                return ((bool)(this["OutputHtml"]));
            }
            set {
                this["OutputHtml"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool OutputPdf {
            get {
                return ((bool)(this["OutputPdf"]));
            }
            set {
                this["OutputPdf"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool OutputOpenExplorer {
            get {
                return ((bool)(this["OutputOpenExplorer"]));
            }
            set {
                this["OutputOpenExplorer"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UseLegacyLandingDetection {
            get {
                return ((bool)(this["UseLegacyLandingDetection"]));
            }
            set {
                this["UseLegacyLandingDetection"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool OpenResultReports {
            get {
                return ((bool)(this["OpenResultReports"]));
            }
            set {
                this["OpenResultReports"] = value;
            }
        }
    }
}
