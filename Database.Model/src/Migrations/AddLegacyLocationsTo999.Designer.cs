using System;
using Database.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Database.Model.Migrations
{
    public partial class AddLegacyLocationsTo999
        : Migration
    {
        protected override void BuildTargetModel (
            ModelBuilder modelBuilder)
        {
            modelBuilder.HasAnnotation ("ProductVersion",
                "2.2.6-servicing-10079");

            modelBuilder.Entity ("Database.Model.AuditLog",
                b =>
                    {
                        b.Property<int> ("AuditLogId")
                            .ValueGeneratedOnAdd ();

                        b.Property<string> ("After");

                        b.Property<string> ("Before");

                        b.Property<string> ("ConfigFileName");

                        b.Property<DateTime> ("CreatedOn");

                        b.Property<string> ("Identifier");

                        b.Property<int?> ("InstrumentId");

                        b.Property<bool> ("IsCollectionModified");

                        b.Property<string> ("PropertyName");

                        b.Property<string> ("Username");

                        b.HasKey ("AuditLogId");

                        b.HasIndex ("After");

                        b.HasIndex ("Before");

                        b.HasIndex ("ConfigFileName");

                        b.HasIndex ("CreatedOn");

                        b.HasIndex ("Identifier");

                        b.HasIndex ("InstrumentId");

                        b.HasIndex ("IsCollectionModified");

                        b.HasIndex ("PropertyName");

                        b.HasIndex ("Username");

                        b.ToTable ("AuditLogs");
                    });

            modelBuilder.Entity ("Database.Model.Instrument",
                b =>
                    {
                        b.Property<int> ("InstrumentId")
                            .ValueGeneratedOnAdd ();

                        b.Property<double> ("FlowRate");

                        b.Property<string> ("FlowRateUnits");

                        b.Property<string> ("MACAddress");

                        b.Property<string> ("ModelName");

                        b.Property<string> ("Name");

                        b.Property<string> ("SerialNumber");

                        b.HasKey ("InstrumentId");

                        b.HasIndex ("MACAddress");

                        b.HasIndex ("Name");

                        b.HasIndex ("SerialNumber")
                            .IsUnique ();

                        b.ToTable ("Instruments");
                    });

            modelBuilder.Entity ("Database.Model.LegacyLocation",
                b =>
                    {
                        b.Property<int> ("LegacyLocationId")
                            .ValueGeneratedOnAdd ();

                        b.Property<string> ("GroupName");

                        b.Property<int> ("LocationNumber");

                        b.Property<string> ("Name");

                        b.Property<string> ("ShortName");

                        b.HasKey ("LegacyLocationId");

                        b.HasAlternateKey ("LocationNumber");

                        b.HasIndex ("GroupName");

                        b.HasIndex ("Name");

                        b.HasIndex ("ShortName");

                        b.ToTable ("LegacyLocations");

                        b.HasData (
                            new {LegacyLocationId = 1, LocationNumber = 1, Name = "Location 001", ShortName = "LOC001"},
                            new {LegacyLocationId = 2, LocationNumber = 2, Name = "Location 002", ShortName = "LOC002"},
                            new {LegacyLocationId = 3, LocationNumber = 3, Name = "Location 003", ShortName = "LOC003"},
                            new {LegacyLocationId = 4, LocationNumber = 4, Name = "Location 004", ShortName = "LOC004"},
                            new {LegacyLocationId = 5, LocationNumber = 5, Name = "Location 005", ShortName = "LOC005"},
                            new {LegacyLocationId = 6, LocationNumber = 6, Name = "Location 006", ShortName = "LOC006"},
                            new {LegacyLocationId = 7, LocationNumber = 7, Name = "Location 007", ShortName = "LOC007"},
                            new {LegacyLocationId = 8, LocationNumber = 8, Name = "Location 008", ShortName = "LOC008"},
                            new {LegacyLocationId = 9, LocationNumber = 9, Name = "Location 009", ShortName = "LOC009"},
                            new {LegacyLocationId = 10, LocationNumber = 10, Name = "Location 010", ShortName = "LOC010"},
                            new {LegacyLocationId = 11, LocationNumber = 11, Name = "Location 011", ShortName = "LOC011"},
                            new {LegacyLocationId = 12, LocationNumber = 12, Name = "Location 012", ShortName = "LOC012"},
                            new {LegacyLocationId = 13, LocationNumber = 13, Name = "Location 013", ShortName = "LOC013"},
                            new {LegacyLocationId = 14, LocationNumber = 14, Name = "Location 014", ShortName = "LOC014"},
                            new {LegacyLocationId = 15, LocationNumber = 15, Name = "Location 015", ShortName = "LOC015"},
                            new {LegacyLocationId = 16, LocationNumber = 16, Name = "Location 016", ShortName = "LOC016"},
                            new {LegacyLocationId = 17, LocationNumber = 17, Name = "Location 017", ShortName = "LOC017"},
                            new {LegacyLocationId = 18, LocationNumber = 18, Name = "Location 018", ShortName = "LOC018"},
                            new {LegacyLocationId = 19, LocationNumber = 19, Name = "Location 019", ShortName = "LOC019"},
                            new {LegacyLocationId = 20, LocationNumber = 20, Name = "Location 020", ShortName = "LOC020"},
                            new {LegacyLocationId = 21, LocationNumber = 21, Name = "Location 021", ShortName = "LOC021"},
                            new {LegacyLocationId = 22, LocationNumber = 22, Name = "Location 022", ShortName = "LOC022"},
                            new {LegacyLocationId = 23, LocationNumber = 23, Name = "Location 023", ShortName = "LOC023"},
                            new {LegacyLocationId = 24, LocationNumber = 24, Name = "Location 024", ShortName = "LOC024"},
                            new {LegacyLocationId = 25, LocationNumber = 25, Name = "Location 025", ShortName = "LOC025"},
                            new {LegacyLocationId = 26, LocationNumber = 26, Name = "Location 026", ShortName = "LOC026"},
                            new {LegacyLocationId = 27, LocationNumber = 27, Name = "Location 027", ShortName = "LOC027"},
                            new {LegacyLocationId = 28, LocationNumber = 28, Name = "Location 028", ShortName = "LOC028"},
                            new {LegacyLocationId = 29, LocationNumber = 29, Name = "Location 029", ShortName = "LOC029"},
                            new {LegacyLocationId = 30, LocationNumber = 30, Name = "Location 030", ShortName = "LOC030"},
                            new {LegacyLocationId = 31, LocationNumber = 31, Name = "Location 031", ShortName = "LOC031"},
                            new {LegacyLocationId = 32, LocationNumber = 32, Name = "Location 032", ShortName = "LOC032"},
                            new {LegacyLocationId = 33, LocationNumber = 33, Name = "Location 033", ShortName = "LOC033"},
                            new {LegacyLocationId = 34, LocationNumber = 34, Name = "Location 034", ShortName = "LOC034"},
                            new {LegacyLocationId = 35, LocationNumber = 35, Name = "Location 035", ShortName = "LOC035"},
                            new {LegacyLocationId = 36, LocationNumber = 36, Name = "Location 036", ShortName = "LOC036"},
                            new {LegacyLocationId = 37, LocationNumber = 37, Name = "Location 037", ShortName = "LOC037"},
                            new {LegacyLocationId = 38, LocationNumber = 38, Name = "Location 038", ShortName = "LOC038"},
                            new {LegacyLocationId = 39, LocationNumber = 39, Name = "Location 039", ShortName = "LOC039"},
                            new {LegacyLocationId = 40, LocationNumber = 40, Name = "Location 040", ShortName = "LOC040"},
                            new {LegacyLocationId = 41, LocationNumber = 41, Name = "Location 041", ShortName = "LOC041"},
                            new {LegacyLocationId = 42, LocationNumber = 42, Name = "Location 042", ShortName = "LOC042"},
                            new {LegacyLocationId = 43, LocationNumber = 43, Name = "Location 043", ShortName = "LOC043"},
                            new {LegacyLocationId = 44, LocationNumber = 44, Name = "Location 044", ShortName = "LOC044"},
                            new {LegacyLocationId = 45, LocationNumber = 45, Name = "Location 045", ShortName = "LOC045"},
                            new {LegacyLocationId = 46, LocationNumber = 46, Name = "Location 046", ShortName = "LOC046"},
                            new {LegacyLocationId = 47, LocationNumber = 47, Name = "Location 047", ShortName = "LOC047"},
                            new {LegacyLocationId = 48, LocationNumber = 48, Name = "Location 048", ShortName = "LOC048"},
                            new {LegacyLocationId = 49, LocationNumber = 49, Name = "Location 049", ShortName = "LOC049"},
                            new {LegacyLocationId = 50, LocationNumber = 50, Name = "Location 050", ShortName = "LOC050"},
                            new {LegacyLocationId = 51, LocationNumber = 51, Name = "Location 051", ShortName = "LOC051"},
                            new {LegacyLocationId = 52, LocationNumber = 52, Name = "Location 052", ShortName = "LOC052"},
                            new {LegacyLocationId = 53, LocationNumber = 53, Name = "Location 053", ShortName = "LOC053"},
                            new {LegacyLocationId = 54, LocationNumber = 54, Name = "Location 054", ShortName = "LOC054"},
                            new {LegacyLocationId = 55, LocationNumber = 55, Name = "Location 055", ShortName = "LOC055"},
                            new {LegacyLocationId = 56, LocationNumber = 56, Name = "Location 056", ShortName = "LOC056"},
                            new {LegacyLocationId = 57, LocationNumber = 57, Name = "Location 057", ShortName = "LOC057"},
                            new {LegacyLocationId = 58, LocationNumber = 58, Name = "Location 058", ShortName = "LOC058"},
                            new {LegacyLocationId = 59, LocationNumber = 59, Name = "Location 059", ShortName = "LOC059"},
                            new {LegacyLocationId = 60, LocationNumber = 60, Name = "Location 060", ShortName = "LOC060"},
                            new {LegacyLocationId = 61, LocationNumber = 61, Name = "Location 061", ShortName = "LOC061"},
                            new {LegacyLocationId = 62, LocationNumber = 62, Name = "Location 062", ShortName = "LOC062"},
                            new {LegacyLocationId = 63, LocationNumber = 63, Name = "Location 063", ShortName = "LOC063"},
                            new {LegacyLocationId = 64, LocationNumber = 64, Name = "Location 064", ShortName = "LOC064"},
                            new {LegacyLocationId = 65, LocationNumber = 65, Name = "Location 065", ShortName = "LOC065"},
                            new {LegacyLocationId = 66, LocationNumber = 66, Name = "Location 066", ShortName = "LOC066"},
                            new {LegacyLocationId = 67, LocationNumber = 67, Name = "Location 067", ShortName = "LOC067"},
                            new {LegacyLocationId = 68, LocationNumber = 68, Name = "Location 068", ShortName = "LOC068"},
                            new {LegacyLocationId = 69, LocationNumber = 69, Name = "Location 069", ShortName = "LOC069"},
                            new {LegacyLocationId = 70, LocationNumber = 70, Name = "Location 070", ShortName = "LOC070"},
                            new {LegacyLocationId = 71, LocationNumber = 71, Name = "Location 071", ShortName = "LOC071"},
                            new {LegacyLocationId = 72, LocationNumber = 72, Name = "Location 072", ShortName = "LOC072"},
                            new {LegacyLocationId = 73, LocationNumber = 73, Name = "Location 073", ShortName = "LOC073"},
                            new {LegacyLocationId = 74, LocationNumber = 74, Name = "Location 074", ShortName = "LOC074"},
                            new {LegacyLocationId = 75, LocationNumber = 75, Name = "Location 075", ShortName = "LOC075"},
                            new {LegacyLocationId = 76, LocationNumber = 76, Name = "Location 076", ShortName = "LOC076"},
                            new {LegacyLocationId = 77, LocationNumber = 77, Name = "Location 077", ShortName = "LOC077"},
                            new {LegacyLocationId = 78, LocationNumber = 78, Name = "Location 078", ShortName = "LOC078"},
                            new {LegacyLocationId = 79, LocationNumber = 79, Name = "Location 079", ShortName = "LOC079"},
                            new {LegacyLocationId = 80, LocationNumber = 80, Name = "Location 080", ShortName = "LOC080"},
                            new {LegacyLocationId = 81, LocationNumber = 81, Name = "Location 081", ShortName = "LOC081"},
                            new {LegacyLocationId = 82, LocationNumber = 82, Name = "Location 082", ShortName = "LOC082"},
                            new {LegacyLocationId = 83, LocationNumber = 83, Name = "Location 083", ShortName = "LOC083"},
                            new {LegacyLocationId = 84, LocationNumber = 84, Name = "Location 084", ShortName = "LOC084"},
                            new {LegacyLocationId = 85, LocationNumber = 85, Name = "Location 085", ShortName = "LOC085"},
                            new {LegacyLocationId = 86, LocationNumber = 86, Name = "Location 086", ShortName = "LOC086"},
                            new {LegacyLocationId = 87, LocationNumber = 87, Name = "Location 087", ShortName = "LOC087"},
                            new {LegacyLocationId = 88, LocationNumber = 88, Name = "Location 088", ShortName = "LOC088"},
                            new {LegacyLocationId = 89, LocationNumber = 89, Name = "Location 089", ShortName = "LOC089"},
                            new {LegacyLocationId = 90, LocationNumber = 90, Name = "Location 090", ShortName = "LOC090"},
                            new {LegacyLocationId = 91, LocationNumber = 91, Name = "Location 091", ShortName = "LOC091"},
                            new {LegacyLocationId = 92, LocationNumber = 92, Name = "Location 092", ShortName = "LOC092"},
                            new {LegacyLocationId = 93, LocationNumber = 93, Name = "Location 093", ShortName = "LOC093"},
                            new {LegacyLocationId = 94, LocationNumber = 94, Name = "Location 094", ShortName = "LOC094"},
                            new {LegacyLocationId = 95, LocationNumber = 95, Name = "Location 095", ShortName = "LOC095"},
                            new {LegacyLocationId = 96, LocationNumber = 96, Name = "Location 096", ShortName = "LOC096"},
                            new {LegacyLocationId = 97, LocationNumber = 97, Name = "Location 097", ShortName = "LOC097"},
                            new {LegacyLocationId = 98, LocationNumber = 98, Name = "Location 098", ShortName = "LOC098"},
                            new {LegacyLocationId = 99, LocationNumber = 99, Name = "Location 099", ShortName = "LOC099"},
                            new {LegacyLocationId = 100, LocationNumber = 100, Name = "Location 100", ShortName = "LOC100"},
                            new {LegacyLocationId = 101, LocationNumber = 101, Name = "Location 101", ShortName = "LOC101"},
                            new {LegacyLocationId = 102, LocationNumber = 102, Name = "Location 102", ShortName = "LOC102"},
                            new {LegacyLocationId = 103, LocationNumber = 103, Name = "Location 103", ShortName = "LOC103"},
                            new {LegacyLocationId = 104, LocationNumber = 104, Name = "Location 104", ShortName = "LOC104"},
                            new {LegacyLocationId = 105, LocationNumber = 105, Name = "Location 105", ShortName = "LOC105"},
                            new {LegacyLocationId = 106, LocationNumber = 106, Name = "Location 106", ShortName = "LOC106"},
                            new {LegacyLocationId = 107, LocationNumber = 107, Name = "Location 107", ShortName = "LOC107"},
                            new {LegacyLocationId = 108, LocationNumber = 108, Name = "Location 108", ShortName = "LOC108"},
                            new {LegacyLocationId = 109, LocationNumber = 109, Name = "Location 109", ShortName = "LOC109"},
                            new {LegacyLocationId = 110, LocationNumber = 110, Name = "Location 110", ShortName = "LOC110"},
                            new {LegacyLocationId = 111, LocationNumber = 111, Name = "Location 111", ShortName = "LOC111"},
                            new {LegacyLocationId = 112, LocationNumber = 112, Name = "Location 112", ShortName = "LOC112"},
                            new {LegacyLocationId = 113, LocationNumber = 113, Name = "Location 113", ShortName = "LOC113"},
                            new {LegacyLocationId = 114, LocationNumber = 114, Name = "Location 114", ShortName = "LOC114"},
                            new {LegacyLocationId = 115, LocationNumber = 115, Name = "Location 115", ShortName = "LOC115"},
                            new {LegacyLocationId = 116, LocationNumber = 116, Name = "Location 116", ShortName = "LOC116"},
                            new {LegacyLocationId = 117, LocationNumber = 117, Name = "Location 117", ShortName = "LOC117"},
                            new {LegacyLocationId = 118, LocationNumber = 118, Name = "Location 118", ShortName = "LOC118"},
                            new {LegacyLocationId = 119, LocationNumber = 119, Name = "Location 119", ShortName = "LOC119"},
                            new {LegacyLocationId = 120, LocationNumber = 120, Name = "Location 120", ShortName = "LOC120"},
                            new {LegacyLocationId = 121, LocationNumber = 121, Name = "Location 121", ShortName = "LOC121"},
                            new {LegacyLocationId = 122, LocationNumber = 122, Name = "Location 122", ShortName = "LOC122"},
                            new {LegacyLocationId = 123, LocationNumber = 123, Name = "Location 123", ShortName = "LOC123"},
                            new {LegacyLocationId = 124, LocationNumber = 124, Name = "Location 124", ShortName = "LOC124"},
                            new {LegacyLocationId = 125, LocationNumber = 125, Name = "Location 125", ShortName = "LOC125"},
                            new {LegacyLocationId = 126, LocationNumber = 126, Name = "Location 126", ShortName = "LOC126"},
                            new {LegacyLocationId = 127, LocationNumber = 127, Name = "Location 127", ShortName = "LOC127"},
                            new {LegacyLocationId = 128, LocationNumber = 128, Name = "Location 128", ShortName = "LOC128"},
                            new {LegacyLocationId = 129, LocationNumber = 129, Name = "Location 129", ShortName = "LOC129"},
                            new {LegacyLocationId = 130, LocationNumber = 130, Name = "Location 130", ShortName = "LOC130"},
                            new {LegacyLocationId = 131, LocationNumber = 131, Name = "Location 131", ShortName = "LOC131"},
                            new {LegacyLocationId = 132, LocationNumber = 132, Name = "Location 132", ShortName = "LOC132"},
                            new {LegacyLocationId = 133, LocationNumber = 133, Name = "Location 133", ShortName = "LOC133"},
                            new {LegacyLocationId = 134, LocationNumber = 134, Name = "Location 134", ShortName = "LOC134"},
                            new {LegacyLocationId = 135, LocationNumber = 135, Name = "Location 135", ShortName = "LOC135"},
                            new {LegacyLocationId = 136, LocationNumber = 136, Name = "Location 136", ShortName = "LOC136"},
                            new {LegacyLocationId = 137, LocationNumber = 137, Name = "Location 137", ShortName = "LOC137"},
                            new {LegacyLocationId = 138, LocationNumber = 138, Name = "Location 138", ShortName = "LOC138"},
                            new {LegacyLocationId = 139, LocationNumber = 139, Name = "Location 139", ShortName = "LOC139"},
                            new {LegacyLocationId = 140, LocationNumber = 140, Name = "Location 140", ShortName = "LOC140"},
                            new {LegacyLocationId = 141, LocationNumber = 141, Name = "Location 141", ShortName = "LOC141"},
                            new {LegacyLocationId = 142, LocationNumber = 142, Name = "Location 142", ShortName = "LOC142"},
                            new {LegacyLocationId = 143, LocationNumber = 143, Name = "Location 143", ShortName = "LOC143"},
                            new {LegacyLocationId = 144, LocationNumber = 144, Name = "Location 144", ShortName = "LOC144"},
                            new {LegacyLocationId = 145, LocationNumber = 145, Name = "Location 145", ShortName = "LOC145"},
                            new {LegacyLocationId = 146, LocationNumber = 146, Name = "Location 146", ShortName = "LOC146"},
                            new {LegacyLocationId = 147, LocationNumber = 147, Name = "Location 147", ShortName = "LOC147"},
                            new {LegacyLocationId = 148, LocationNumber = 148, Name = "Location 148", ShortName = "LOC148"},
                            new {LegacyLocationId = 149, LocationNumber = 149, Name = "Location 149", ShortName = "LOC149"},
                            new {LegacyLocationId = 150, LocationNumber = 150, Name = "Location 150", ShortName = "LOC150"},
                            new {LegacyLocationId = 151, LocationNumber = 151, Name = "Location 151", ShortName = "LOC151"},
                            new {LegacyLocationId = 152, LocationNumber = 152, Name = "Location 152", ShortName = "LOC152"},
                            new {LegacyLocationId = 153, LocationNumber = 153, Name = "Location 153", ShortName = "LOC153"},
                            new {LegacyLocationId = 154, LocationNumber = 154, Name = "Location 154", ShortName = "LOC154"},
                            new {LegacyLocationId = 155, LocationNumber = 155, Name = "Location 155", ShortName = "LOC155"},
                            new {LegacyLocationId = 156, LocationNumber = 156, Name = "Location 156", ShortName = "LOC156"},
                            new {LegacyLocationId = 157, LocationNumber = 157, Name = "Location 157", ShortName = "LOC157"},
                            new {LegacyLocationId = 158, LocationNumber = 158, Name = "Location 158", ShortName = "LOC158"},
                            new {LegacyLocationId = 159, LocationNumber = 159, Name = "Location 159", ShortName = "LOC159"},
                            new {LegacyLocationId = 160, LocationNumber = 160, Name = "Location 160", ShortName = "LOC160"},
                            new {LegacyLocationId = 161, LocationNumber = 161, Name = "Location 161", ShortName = "LOC161"},
                            new {LegacyLocationId = 162, LocationNumber = 162, Name = "Location 162", ShortName = "LOC162"},
                            new {LegacyLocationId = 163, LocationNumber = 163, Name = "Location 163", ShortName = "LOC163"},
                            new {LegacyLocationId = 164, LocationNumber = 164, Name = "Location 164", ShortName = "LOC164"},
                            new {LegacyLocationId = 165, LocationNumber = 165, Name = "Location 165", ShortName = "LOC165"},
                            new {LegacyLocationId = 166, LocationNumber = 166, Name = "Location 166", ShortName = "LOC166"},
                            new {LegacyLocationId = 167, LocationNumber = 167, Name = "Location 167", ShortName = "LOC167"},
                            new {LegacyLocationId = 168, LocationNumber = 168, Name = "Location 168", ShortName = "LOC168"},
                            new {LegacyLocationId = 169, LocationNumber = 169, Name = "Location 169", ShortName = "LOC169"},
                            new {LegacyLocationId = 170, LocationNumber = 170, Name = "Location 170", ShortName = "LOC170"},
                            new {LegacyLocationId = 171, LocationNumber = 171, Name = "Location 171", ShortName = "LOC171"},
                            new {LegacyLocationId = 172, LocationNumber = 172, Name = "Location 172", ShortName = "LOC172"},
                            new {LegacyLocationId = 173, LocationNumber = 173, Name = "Location 173", ShortName = "LOC173"},
                            new {LegacyLocationId = 174, LocationNumber = 174, Name = "Location 174", ShortName = "LOC174"},
                            new {LegacyLocationId = 175, LocationNumber = 175, Name = "Location 175", ShortName = "LOC175"},
                            new {LegacyLocationId = 176, LocationNumber = 176, Name = "Location 176", ShortName = "LOC176"},
                            new {LegacyLocationId = 177, LocationNumber = 177, Name = "Location 177", ShortName = "LOC177"},
                            new {LegacyLocationId = 178, LocationNumber = 178, Name = "Location 178", ShortName = "LOC178"},
                            new {LegacyLocationId = 179, LocationNumber = 179, Name = "Location 179", ShortName = "LOC179"},
                            new {LegacyLocationId = 180, LocationNumber = 180, Name = "Location 180", ShortName = "LOC180"},
                            new {LegacyLocationId = 181, LocationNumber = 181, Name = "Location 181", ShortName = "LOC181"},
                            new {LegacyLocationId = 182, LocationNumber = 182, Name = "Location 182", ShortName = "LOC182"},
                            new {LegacyLocationId = 183, LocationNumber = 183, Name = "Location 183", ShortName = "LOC183"},
                            new {LegacyLocationId = 184, LocationNumber = 184, Name = "Location 184", ShortName = "LOC184"},
                            new {LegacyLocationId = 185, LocationNumber = 185, Name = "Location 185", ShortName = "LOC185"},
                            new {LegacyLocationId = 186, LocationNumber = 186, Name = "Location 186", ShortName = "LOC186"},
                            new {LegacyLocationId = 187, LocationNumber = 187, Name = "Location 187", ShortName = "LOC187"},
                            new {LegacyLocationId = 188, LocationNumber = 188, Name = "Location 188", ShortName = "LOC188"},
                            new {LegacyLocationId = 189, LocationNumber = 189, Name = "Location 189", ShortName = "LOC189"},
                            new {LegacyLocationId = 190, LocationNumber = 190, Name = "Location 190", ShortName = "LOC190"},
                            new {LegacyLocationId = 191, LocationNumber = 191, Name = "Location 191", ShortName = "LOC191"},
                            new {LegacyLocationId = 192, LocationNumber = 192, Name = "Location 192", ShortName = "LOC192"},
                            new {LegacyLocationId = 193, LocationNumber = 193, Name = "Location 193", ShortName = "LOC193"},
                            new {LegacyLocationId = 194, LocationNumber = 194, Name = "Location 194", ShortName = "LOC194"},
                            new {LegacyLocationId = 195, LocationNumber = 195, Name = "Location 195", ShortName = "LOC195"},
                            new {LegacyLocationId = 196, LocationNumber = 196, Name = "Location 196", ShortName = "LOC196"},
                            new {LegacyLocationId = 197, LocationNumber = 197, Name = "Location 197", ShortName = "LOC197"},
                            new {LegacyLocationId = 198, LocationNumber = 198, Name = "Location 198", ShortName = "LOC198"},
                            new {LegacyLocationId = 199, LocationNumber = 199, Name = "Location 199", ShortName = "LOC199"},
                            new {LegacyLocationId = 200, LocationNumber = 200, Name = "Location 200", ShortName = "LOC200"},
                            new {LegacyLocationId = 201, LocationNumber = 201, Name = "Location 201", ShortName = "LOC201"},
                            new {LegacyLocationId = 202, LocationNumber = 202, Name = "Location 202", ShortName = "LOC202"},
                            new {LegacyLocationId = 203, LocationNumber = 203, Name = "Location 203", ShortName = "LOC203"},
                            new {LegacyLocationId = 204, LocationNumber = 204, Name = "Location 204", ShortName = "LOC204"},
                            new {LegacyLocationId = 205, LocationNumber = 205, Name = "Location 205", ShortName = "LOC205"},
                            new {LegacyLocationId = 206, LocationNumber = 206, Name = "Location 206", ShortName = "LOC206"},
                            new {LegacyLocationId = 207, LocationNumber = 207, Name = "Location 207", ShortName = "LOC207"},
                            new {LegacyLocationId = 208, LocationNumber = 208, Name = "Location 208", ShortName = "LOC208"},
                            new {LegacyLocationId = 209, LocationNumber = 209, Name = "Location 209", ShortName = "LOC209"},
                            new {LegacyLocationId = 210, LocationNumber = 210, Name = "Location 210", ShortName = "LOC210"},
                            new {LegacyLocationId = 211, LocationNumber = 211, Name = "Location 211", ShortName = "LOC211"},
                            new {LegacyLocationId = 212, LocationNumber = 212, Name = "Location 212", ShortName = "LOC212"},
                            new {LegacyLocationId = 213, LocationNumber = 213, Name = "Location 213", ShortName = "LOC213"},
                            new {LegacyLocationId = 214, LocationNumber = 214, Name = "Location 214", ShortName = "LOC214"},
                            new {LegacyLocationId = 215, LocationNumber = 215, Name = "Location 215", ShortName = "LOC215"},
                            new {LegacyLocationId = 216, LocationNumber = 216, Name = "Location 216", ShortName = "LOC216"},
                            new {LegacyLocationId = 217, LocationNumber = 217, Name = "Location 217", ShortName = "LOC217"},
                            new {LegacyLocationId = 218, LocationNumber = 218, Name = "Location 218", ShortName = "LOC218"},
                            new {LegacyLocationId = 219, LocationNumber = 219, Name = "Location 219", ShortName = "LOC219"},
                            new {LegacyLocationId = 220, LocationNumber = 220, Name = "Location 220", ShortName = "LOC220"},
                            new {LegacyLocationId = 221, LocationNumber = 221, Name = "Location 221", ShortName = "LOC221"},
                            new {LegacyLocationId = 222, LocationNumber = 222, Name = "Location 222", ShortName = "LOC222"},
                            new {LegacyLocationId = 223, LocationNumber = 223, Name = "Location 223", ShortName = "LOC223"},
                            new {LegacyLocationId = 224, LocationNumber = 224, Name = "Location 224", ShortName = "LOC224"},
                            new {LegacyLocationId = 225, LocationNumber = 225, Name = "Location 225", ShortName = "LOC225"},
                            new {LegacyLocationId = 226, LocationNumber = 226, Name = "Location 226", ShortName = "LOC226"},
                            new {LegacyLocationId = 227, LocationNumber = 227, Name = "Location 227", ShortName = "LOC227"},
                            new {LegacyLocationId = 228, LocationNumber = 228, Name = "Location 228", ShortName = "LOC228"},
                            new {LegacyLocationId = 229, LocationNumber = 229, Name = "Location 229", ShortName = "LOC229"},
                            new {LegacyLocationId = 230, LocationNumber = 230, Name = "Location 230", ShortName = "LOC230"},
                            new {LegacyLocationId = 231, LocationNumber = 231, Name = "Location 231", ShortName = "LOC231"},
                            new {LegacyLocationId = 232, LocationNumber = 232, Name = "Location 232", ShortName = "LOC232"},
                            new {LegacyLocationId = 233, LocationNumber = 233, Name = "Location 233", ShortName = "LOC233"},
                            new {LegacyLocationId = 234, LocationNumber = 234, Name = "Location 234", ShortName = "LOC234"},
                            new {LegacyLocationId = 235, LocationNumber = 235, Name = "Location 235", ShortName = "LOC235"},
                            new {LegacyLocationId = 236, LocationNumber = 236, Name = "Location 236", ShortName = "LOC236"},
                            new {LegacyLocationId = 237, LocationNumber = 237, Name = "Location 237", ShortName = "LOC237"},
                            new {LegacyLocationId = 238, LocationNumber = 238, Name = "Location 238", ShortName = "LOC238"},
                            new {LegacyLocationId = 239, LocationNumber = 239, Name = "Location 239", ShortName = "LOC239"},
                            new {LegacyLocationId = 240, LocationNumber = 240, Name = "Location 240", ShortName = "LOC240"},
                            new {LegacyLocationId = 241, LocationNumber = 241, Name = "Location 241", ShortName = "LOC241"},
                            new {LegacyLocationId = 242, LocationNumber = 242, Name = "Location 242", ShortName = "LOC242"},
                            new {LegacyLocationId = 243, LocationNumber = 243, Name = "Location 243", ShortName = "LOC243"},
                            new {LegacyLocationId = 244, LocationNumber = 244, Name = "Location 244", ShortName = "LOC244"},
                            new {LegacyLocationId = 245, LocationNumber = 245, Name = "Location 245", ShortName = "LOC245"},
                            new {LegacyLocationId = 246, LocationNumber = 246, Name = "Location 246", ShortName = "LOC246"},
                            new {LegacyLocationId = 247, LocationNumber = 247, Name = "Location 247", ShortName = "LOC247"},
                            new {LegacyLocationId = 248, LocationNumber = 248, Name = "Location 248", ShortName = "LOC248"},
                            new {LegacyLocationId = 249, LocationNumber = 249, Name = "Location 249", ShortName = "LOC249"},
                            new {LegacyLocationId = 250, LocationNumber = 250, Name = "Location 250", ShortName = "LOC250"},
                            new {LegacyLocationId = 251, LocationNumber = 251, Name = "Location 251", ShortName = "LOC251"},
                            new {LegacyLocationId = 252, LocationNumber = 252, Name = "Location 252", ShortName = "LOC252"},
                            new {LegacyLocationId = 253, LocationNumber = 253, Name = "Location 253", ShortName = "LOC253"},
                            new {LegacyLocationId = 254, LocationNumber = 254, Name = "Location 254", ShortName = "LOC254"},
                            new {LegacyLocationId = 255, LocationNumber = 255, Name = "Location 255", ShortName = "LOC255"},
                            new {LegacyLocationId = 256, LocationNumber = 256, Name = "Location 256", ShortName = "LOC256"},
                            new {LegacyLocationId = 257, LocationNumber = 257, Name = "Location 257", ShortName = "LOC257"},
                            new {LegacyLocationId = 258, LocationNumber = 258, Name = "Location 258", ShortName = "LOC258"},
                            new {LegacyLocationId = 259, LocationNumber = 259, Name = "Location 259", ShortName = "LOC259"},
                            new {LegacyLocationId = 260, LocationNumber = 260, Name = "Location 260", ShortName = "LOC260"},
                            new {LegacyLocationId = 261, LocationNumber = 261, Name = "Location 261", ShortName = "LOC261"},
                            new {LegacyLocationId = 262, LocationNumber = 262, Name = "Location 262", ShortName = "LOC262"},
                            new {LegacyLocationId = 263, LocationNumber = 263, Name = "Location 263", ShortName = "LOC263"},
                            new {LegacyLocationId = 264, LocationNumber = 264, Name = "Location 264", ShortName = "LOC264"},
                            new {LegacyLocationId = 265, LocationNumber = 265, Name = "Location 265", ShortName = "LOC265"},
                            new {LegacyLocationId = 266, LocationNumber = 266, Name = "Location 266", ShortName = "LOC266"},
                            new {LegacyLocationId = 267, LocationNumber = 267, Name = "Location 267", ShortName = "LOC267"},
                            new {LegacyLocationId = 268, LocationNumber = 268, Name = "Location 268", ShortName = "LOC268"},
                            new {LegacyLocationId = 269, LocationNumber = 269, Name = "Location 269", ShortName = "LOC269"},
                            new {LegacyLocationId = 270, LocationNumber = 270, Name = "Location 270", ShortName = "LOC270"},
                            new {LegacyLocationId = 271, LocationNumber = 271, Name = "Location 271", ShortName = "LOC271"},
                            new {LegacyLocationId = 272, LocationNumber = 272, Name = "Location 272", ShortName = "LOC272"},
                            new {LegacyLocationId = 273, LocationNumber = 273, Name = "Location 273", ShortName = "LOC273"},
                            new {LegacyLocationId = 274, LocationNumber = 274, Name = "Location 274", ShortName = "LOC274"},
                            new {LegacyLocationId = 275, LocationNumber = 275, Name = "Location 275", ShortName = "LOC275"},
                            new {LegacyLocationId = 276, LocationNumber = 276, Name = "Location 276", ShortName = "LOC276"},
                            new {LegacyLocationId = 277, LocationNumber = 277, Name = "Location 277", ShortName = "LOC277"},
                            new {LegacyLocationId = 278, LocationNumber = 278, Name = "Location 278", ShortName = "LOC278"},
                            new {LegacyLocationId = 279, LocationNumber = 279, Name = "Location 279", ShortName = "LOC279"},
                            new {LegacyLocationId = 280, LocationNumber = 280, Name = "Location 280", ShortName = "LOC280"},
                            new {LegacyLocationId = 281, LocationNumber = 281, Name = "Location 281", ShortName = "LOC281"},
                            new {LegacyLocationId = 282, LocationNumber = 282, Name = "Location 282", ShortName = "LOC282"},
                            new {LegacyLocationId = 283, LocationNumber = 283, Name = "Location 283", ShortName = "LOC283"},
                            new {LegacyLocationId = 284, LocationNumber = 284, Name = "Location 284", ShortName = "LOC284"},
                            new {LegacyLocationId = 285, LocationNumber = 285, Name = "Location 285", ShortName = "LOC285"},
                            new {LegacyLocationId = 286, LocationNumber = 286, Name = "Location 286", ShortName = "LOC286"},
                            new {LegacyLocationId = 287, LocationNumber = 287, Name = "Location 287", ShortName = "LOC287"},
                            new {LegacyLocationId = 288, LocationNumber = 288, Name = "Location 288", ShortName = "LOC288"},
                            new {LegacyLocationId = 289, LocationNumber = 289, Name = "Location 289", ShortName = "LOC289"},
                            new {LegacyLocationId = 290, LocationNumber = 290, Name = "Location 290", ShortName = "LOC290"},
                            new {LegacyLocationId = 291, LocationNumber = 291, Name = "Location 291", ShortName = "LOC291"},
                            new {LegacyLocationId = 292, LocationNumber = 292, Name = "Location 292", ShortName = "LOC292"},
                            new {LegacyLocationId = 293, LocationNumber = 293, Name = "Location 293", ShortName = "LOC293"},
                            new {LegacyLocationId = 294, LocationNumber = 294, Name = "Location 294", ShortName = "LOC294"},
                            new {LegacyLocationId = 295, LocationNumber = 295, Name = "Location 295", ShortName = "LOC295"},
                            new {LegacyLocationId = 296, LocationNumber = 296, Name = "Location 296", ShortName = "LOC296"},
                            new {LegacyLocationId = 297, LocationNumber = 297, Name = "Location 297", ShortName = "LOC297"},
                            new {LegacyLocationId = 298, LocationNumber = 298, Name = "Location 298", ShortName = "LOC298"},
                            new {LegacyLocationId = 299, LocationNumber = 299, Name = "Location 299", ShortName = "LOC299"},
                            new {LegacyLocationId = 300, LocationNumber = 300, Name = "Location 300", ShortName = "LOC300"},
                            new {LegacyLocationId = 301, LocationNumber = 301, Name = "Location 301", ShortName = "LOC301"},
                            new {LegacyLocationId = 302, LocationNumber = 302, Name = "Location 302", ShortName = "LOC302"},
                            new {LegacyLocationId = 303, LocationNumber = 303, Name = "Location 303", ShortName = "LOC303"},
                            new {LegacyLocationId = 304, LocationNumber = 304, Name = "Location 304", ShortName = "LOC304"},
                            new {LegacyLocationId = 305, LocationNumber = 305, Name = "Location 305", ShortName = "LOC305"},
                            new {LegacyLocationId = 306, LocationNumber = 306, Name = "Location 306", ShortName = "LOC306"},
                            new {LegacyLocationId = 307, LocationNumber = 307, Name = "Location 307", ShortName = "LOC307"},
                            new {LegacyLocationId = 308, LocationNumber = 308, Name = "Location 308", ShortName = "LOC308"},
                            new {LegacyLocationId = 309, LocationNumber = 309, Name = "Location 309", ShortName = "LOC309"},
                            new {LegacyLocationId = 310, LocationNumber = 310, Name = "Location 310", ShortName = "LOC310"},
                            new {LegacyLocationId = 311, LocationNumber = 311, Name = "Location 311", ShortName = "LOC311"},
                            new {LegacyLocationId = 312, LocationNumber = 312, Name = "Location 312", ShortName = "LOC312"},
                            new {LegacyLocationId = 313, LocationNumber = 313, Name = "Location 313", ShortName = "LOC313"},
                            new {LegacyLocationId = 314, LocationNumber = 314, Name = "Location 314", ShortName = "LOC314"},
                            new {LegacyLocationId = 315, LocationNumber = 315, Name = "Location 315", ShortName = "LOC315"},
                            new {LegacyLocationId = 316, LocationNumber = 316, Name = "Location 316", ShortName = "LOC316"},
                            new {LegacyLocationId = 317, LocationNumber = 317, Name = "Location 317", ShortName = "LOC317"},
                            new {LegacyLocationId = 318, LocationNumber = 318, Name = "Location 318", ShortName = "LOC318"},
                            new {LegacyLocationId = 319, LocationNumber = 319, Name = "Location 319", ShortName = "LOC319"},
                            new {LegacyLocationId = 320, LocationNumber = 320, Name = "Location 320", ShortName = "LOC320"},
                            new {LegacyLocationId = 321, LocationNumber = 321, Name = "Location 321", ShortName = "LOC321"},
                            new {LegacyLocationId = 322, LocationNumber = 322, Name = "Location 322", ShortName = "LOC322"},
                            new {LegacyLocationId = 323, LocationNumber = 323, Name = "Location 323", ShortName = "LOC323"},
                            new {LegacyLocationId = 324, LocationNumber = 324, Name = "Location 324", ShortName = "LOC324"},
                            new {LegacyLocationId = 325, LocationNumber = 325, Name = "Location 325", ShortName = "LOC325"},
                            new {LegacyLocationId = 326, LocationNumber = 326, Name = "Location 326", ShortName = "LOC326"},
                            new {LegacyLocationId = 327, LocationNumber = 327, Name = "Location 327", ShortName = "LOC327"},
                            new {LegacyLocationId = 328, LocationNumber = 328, Name = "Location 328", ShortName = "LOC328"},
                            new {LegacyLocationId = 329, LocationNumber = 329, Name = "Location 329", ShortName = "LOC329"},
                            new {LegacyLocationId = 330, LocationNumber = 330, Name = "Location 330", ShortName = "LOC330"},
                            new {LegacyLocationId = 331, LocationNumber = 331, Name = "Location 331", ShortName = "LOC331"},
                            new {LegacyLocationId = 332, LocationNumber = 332, Name = "Location 332", ShortName = "LOC332"},
                            new {LegacyLocationId = 333, LocationNumber = 333, Name = "Location 333", ShortName = "LOC333"},
                            new {LegacyLocationId = 334, LocationNumber = 334, Name = "Location 334", ShortName = "LOC334"},
                            new {LegacyLocationId = 335, LocationNumber = 335, Name = "Location 335", ShortName = "LOC335"},
                            new {LegacyLocationId = 336, LocationNumber = 336, Name = "Location 336", ShortName = "LOC336"},
                            new {LegacyLocationId = 337, LocationNumber = 337, Name = "Location 337", ShortName = "LOC337"},
                            new {LegacyLocationId = 338, LocationNumber = 338, Name = "Location 338", ShortName = "LOC338"},
                            new {LegacyLocationId = 339, LocationNumber = 339, Name = "Location 339", ShortName = "LOC339"},
                            new {LegacyLocationId = 340, LocationNumber = 340, Name = "Location 340", ShortName = "LOC340"},
                            new {LegacyLocationId = 341, LocationNumber = 341, Name = "Location 341", ShortName = "LOC341"},
                            new {LegacyLocationId = 342, LocationNumber = 342, Name = "Location 342", ShortName = "LOC342"},
                            new {LegacyLocationId = 343, LocationNumber = 343, Name = "Location 343", ShortName = "LOC343"},
                            new {LegacyLocationId = 344, LocationNumber = 344, Name = "Location 344", ShortName = "LOC344"},
                            new {LegacyLocationId = 345, LocationNumber = 345, Name = "Location 345", ShortName = "LOC345"},
                            new {LegacyLocationId = 346, LocationNumber = 346, Name = "Location 346", ShortName = "LOC346"},
                            new {LegacyLocationId = 347, LocationNumber = 347, Name = "Location 347", ShortName = "LOC347"},
                            new {LegacyLocationId = 348, LocationNumber = 348, Name = "Location 348", ShortName = "LOC348"},
                            new {LegacyLocationId = 349, LocationNumber = 349, Name = "Location 349", ShortName = "LOC349"},
                            new {LegacyLocationId = 350, LocationNumber = 350, Name = "Location 350", ShortName = "LOC350"},
                            new {LegacyLocationId = 351, LocationNumber = 351, Name = "Location 351", ShortName = "LOC351"},
                            new {LegacyLocationId = 352, LocationNumber = 352, Name = "Location 352", ShortName = "LOC352"},
                            new {LegacyLocationId = 353, LocationNumber = 353, Name = "Location 353", ShortName = "LOC353"},
                            new {LegacyLocationId = 354, LocationNumber = 354, Name = "Location 354", ShortName = "LOC354"},
                            new {LegacyLocationId = 355, LocationNumber = 355, Name = "Location 355", ShortName = "LOC355"},
                            new {LegacyLocationId = 356, LocationNumber = 356, Name = "Location 356", ShortName = "LOC356"},
                            new {LegacyLocationId = 357, LocationNumber = 357, Name = "Location 357", ShortName = "LOC357"},
                            new {LegacyLocationId = 358, LocationNumber = 358, Name = "Location 358", ShortName = "LOC358"},
                            new {LegacyLocationId = 359, LocationNumber = 359, Name = "Location 359", ShortName = "LOC359"},
                            new {LegacyLocationId = 360, LocationNumber = 360, Name = "Location 360", ShortName = "LOC360"},
                            new {LegacyLocationId = 361, LocationNumber = 361, Name = "Location 361", ShortName = "LOC361"},
                            new {LegacyLocationId = 362, LocationNumber = 362, Name = "Location 362", ShortName = "LOC362"},
                            new {LegacyLocationId = 363, LocationNumber = 363, Name = "Location 363", ShortName = "LOC363"},
                            new {LegacyLocationId = 364, LocationNumber = 364, Name = "Location 364", ShortName = "LOC364"},
                            new {LegacyLocationId = 365, LocationNumber = 365, Name = "Location 365", ShortName = "LOC365"},
                            new {LegacyLocationId = 366, LocationNumber = 366, Name = "Location 366", ShortName = "LOC366"},
                            new {LegacyLocationId = 367, LocationNumber = 367, Name = "Location 367", ShortName = "LOC367"},
                            new {LegacyLocationId = 368, LocationNumber = 368, Name = "Location 368", ShortName = "LOC368"},
                            new {LegacyLocationId = 369, LocationNumber = 369, Name = "Location 369", ShortName = "LOC369"},
                            new {LegacyLocationId = 370, LocationNumber = 370, Name = "Location 370", ShortName = "LOC370"},
                            new {LegacyLocationId = 371, LocationNumber = 371, Name = "Location 371", ShortName = "LOC371"},
                            new {LegacyLocationId = 372, LocationNumber = 372, Name = "Location 372", ShortName = "LOC372"},
                            new {LegacyLocationId = 373, LocationNumber = 373, Name = "Location 373", ShortName = "LOC373"},
                            new {LegacyLocationId = 374, LocationNumber = 374, Name = "Location 374", ShortName = "LOC374"},
                            new {LegacyLocationId = 375, LocationNumber = 375, Name = "Location 375", ShortName = "LOC375"},
                            new {LegacyLocationId = 376, LocationNumber = 376, Name = "Location 376", ShortName = "LOC376"},
                            new {LegacyLocationId = 377, LocationNumber = 377, Name = "Location 377", ShortName = "LOC377"},
                            new {LegacyLocationId = 378, LocationNumber = 378, Name = "Location 378", ShortName = "LOC378"},
                            new {LegacyLocationId = 379, LocationNumber = 379, Name = "Location 379", ShortName = "LOC379"},
                            new {LegacyLocationId = 380, LocationNumber = 380, Name = "Location 380", ShortName = "LOC380"},
                            new {LegacyLocationId = 381, LocationNumber = 381, Name = "Location 381", ShortName = "LOC381"},
                            new {LegacyLocationId = 382, LocationNumber = 382, Name = "Location 382", ShortName = "LOC382"},
                            new {LegacyLocationId = 383, LocationNumber = 383, Name = "Location 383", ShortName = "LOC383"},
                            new {LegacyLocationId = 384, LocationNumber = 384, Name = "Location 384", ShortName = "LOC384"},
                            new {LegacyLocationId = 385, LocationNumber = 385, Name = "Location 385", ShortName = "LOC385"},
                            new {LegacyLocationId = 386, LocationNumber = 386, Name = "Location 386", ShortName = "LOC386"},
                            new {LegacyLocationId = 387, LocationNumber = 387, Name = "Location 387", ShortName = "LOC387"},
                            new {LegacyLocationId = 388, LocationNumber = 388, Name = "Location 388", ShortName = "LOC388"},
                            new {LegacyLocationId = 389, LocationNumber = 389, Name = "Location 389", ShortName = "LOC389"},
                            new {LegacyLocationId = 390, LocationNumber = 390, Name = "Location 390", ShortName = "LOC390"},
                            new {LegacyLocationId = 391, LocationNumber = 391, Name = "Location 391", ShortName = "LOC391"},
                            new {LegacyLocationId = 392, LocationNumber = 392, Name = "Location 392", ShortName = "LOC392"},
                            new {LegacyLocationId = 393, LocationNumber = 393, Name = "Location 393", ShortName = "LOC393"},
                            new {LegacyLocationId = 394, LocationNumber = 394, Name = "Location 394", ShortName = "LOC394"},
                            new {LegacyLocationId = 395, LocationNumber = 395, Name = "Location 395", ShortName = "LOC395"},
                            new {LegacyLocationId = 396, LocationNumber = 396, Name = "Location 396", ShortName = "LOC396"},
                            new {LegacyLocationId = 397, LocationNumber = 397, Name = "Location 397", ShortName = "LOC397"},
                            new {LegacyLocationId = 398, LocationNumber = 398, Name = "Location 398", ShortName = "LOC398"},
                            new {LegacyLocationId = 399, LocationNumber = 399, Name = "Location 399", ShortName = "LOC399"},
                            new {LegacyLocationId = 400, LocationNumber = 400, Name = "Location 400", ShortName = "LOC400"},
                            new {LegacyLocationId = 401, LocationNumber = 401, Name = "Location 401", ShortName = "LOC401"},
                            new {LegacyLocationId = 402, LocationNumber = 402, Name = "Location 402", ShortName = "LOC402"},
                            new {LegacyLocationId = 403, LocationNumber = 403, Name = "Location 403", ShortName = "LOC403"},
                            new {LegacyLocationId = 404, LocationNumber = 404, Name = "Location 404", ShortName = "LOC404"},
                            new {LegacyLocationId = 405, LocationNumber = 405, Name = "Location 405", ShortName = "LOC405"},
                            new {LegacyLocationId = 406, LocationNumber = 406, Name = "Location 406", ShortName = "LOC406"},
                            new {LegacyLocationId = 407, LocationNumber = 407, Name = "Location 407", ShortName = "LOC407"},
                            new {LegacyLocationId = 408, LocationNumber = 408, Name = "Location 408", ShortName = "LOC408"},
                            new {LegacyLocationId = 409, LocationNumber = 409, Name = "Location 409", ShortName = "LOC409"},
                            new {LegacyLocationId = 410, LocationNumber = 410, Name = "Location 410", ShortName = "LOC410"},
                            new {LegacyLocationId = 411, LocationNumber = 411, Name = "Location 411", ShortName = "LOC411"},
                            new {LegacyLocationId = 412, LocationNumber = 412, Name = "Location 412", ShortName = "LOC412"},
                            new {LegacyLocationId = 413, LocationNumber = 413, Name = "Location 413", ShortName = "LOC413"},
                            new {LegacyLocationId = 414, LocationNumber = 414, Name = "Location 414", ShortName = "LOC414"},
                            new {LegacyLocationId = 415, LocationNumber = 415, Name = "Location 415", ShortName = "LOC415"},
                            new {LegacyLocationId = 416, LocationNumber = 416, Name = "Location 416", ShortName = "LOC416"},
                            new {LegacyLocationId = 417, LocationNumber = 417, Name = "Location 417", ShortName = "LOC417"},
                            new {LegacyLocationId = 418, LocationNumber = 418, Name = "Location 418", ShortName = "LOC418"},
                            new {LegacyLocationId = 419, LocationNumber = 419, Name = "Location 419", ShortName = "LOC419"},
                            new {LegacyLocationId = 420, LocationNumber = 420, Name = "Location 420", ShortName = "LOC420"},
                            new {LegacyLocationId = 421, LocationNumber = 421, Name = "Location 421", ShortName = "LOC421"},
                            new {LegacyLocationId = 422, LocationNumber = 422, Name = "Location 422", ShortName = "LOC422"},
                            new {LegacyLocationId = 423, LocationNumber = 423, Name = "Location 423", ShortName = "LOC423"},
                            new {LegacyLocationId = 424, LocationNumber = 424, Name = "Location 424", ShortName = "LOC424"},
                            new {LegacyLocationId = 425, LocationNumber = 425, Name = "Location 425", ShortName = "LOC425"},
                            new {LegacyLocationId = 426, LocationNumber = 426, Name = "Location 426", ShortName = "LOC426"},
                            new {LegacyLocationId = 427, LocationNumber = 427, Name = "Location 427", ShortName = "LOC427"},
                            new {LegacyLocationId = 428, LocationNumber = 428, Name = "Location 428", ShortName = "LOC428"},
                            new {LegacyLocationId = 429, LocationNumber = 429, Name = "Location 429", ShortName = "LOC429"},
                            new {LegacyLocationId = 430, LocationNumber = 430, Name = "Location 430", ShortName = "LOC430"},
                            new {LegacyLocationId = 431, LocationNumber = 431, Name = "Location 431", ShortName = "LOC431"},
                            new {LegacyLocationId = 432, LocationNumber = 432, Name = "Location 432", ShortName = "LOC432"},
                            new {LegacyLocationId = 433, LocationNumber = 433, Name = "Location 433", ShortName = "LOC433"},
                            new {LegacyLocationId = 434, LocationNumber = 434, Name = "Location 434", ShortName = "LOC434"},
                            new {LegacyLocationId = 435, LocationNumber = 435, Name = "Location 435", ShortName = "LOC435"},
                            new {LegacyLocationId = 436, LocationNumber = 436, Name = "Location 436", ShortName = "LOC436"},
                            new {LegacyLocationId = 437, LocationNumber = 437, Name = "Location 437", ShortName = "LOC437"},
                            new {LegacyLocationId = 438, LocationNumber = 438, Name = "Location 438", ShortName = "LOC438"},
                            new {LegacyLocationId = 439, LocationNumber = 439, Name = "Location 439", ShortName = "LOC439"},
                            new {LegacyLocationId = 440, LocationNumber = 440, Name = "Location 440", ShortName = "LOC440"},
                            new {LegacyLocationId = 441, LocationNumber = 441, Name = "Location 441", ShortName = "LOC441"},
                            new {LegacyLocationId = 442, LocationNumber = 442, Name = "Location 442", ShortName = "LOC442"},
                            new {LegacyLocationId = 443, LocationNumber = 443, Name = "Location 443", ShortName = "LOC443"},
                            new {LegacyLocationId = 444, LocationNumber = 444, Name = "Location 444", ShortName = "LOC444"},
                            new {LegacyLocationId = 445, LocationNumber = 445, Name = "Location 445", ShortName = "LOC445"},
                            new {LegacyLocationId = 446, LocationNumber = 446, Name = "Location 446", ShortName = "LOC446"},
                            new {LegacyLocationId = 447, LocationNumber = 447, Name = "Location 447", ShortName = "LOC447"},
                            new {LegacyLocationId = 448, LocationNumber = 448, Name = "Location 448", ShortName = "LOC448"},
                            new {LegacyLocationId = 449, LocationNumber = 449, Name = "Location 449", ShortName = "LOC449"},
                            new {LegacyLocationId = 450, LocationNumber = 450, Name = "Location 450", ShortName = "LOC450"},
                            new {LegacyLocationId = 451, LocationNumber = 451, Name = "Location 451", ShortName = "LOC451"},
                            new {LegacyLocationId = 452, LocationNumber = 452, Name = "Location 452", ShortName = "LOC452"},
                            new {LegacyLocationId = 453, LocationNumber = 453, Name = "Location 453", ShortName = "LOC453"},
                            new {LegacyLocationId = 454, LocationNumber = 454, Name = "Location 454", ShortName = "LOC454"},
                            new {LegacyLocationId = 455, LocationNumber = 455, Name = "Location 455", ShortName = "LOC455"},
                            new {LegacyLocationId = 456, LocationNumber = 456, Name = "Location 456", ShortName = "LOC456"},
                            new {LegacyLocationId = 457, LocationNumber = 457, Name = "Location 457", ShortName = "LOC457"},
                            new {LegacyLocationId = 458, LocationNumber = 458, Name = "Location 458", ShortName = "LOC458"},
                            new {LegacyLocationId = 459, LocationNumber = 459, Name = "Location 459", ShortName = "LOC459"},
                            new {LegacyLocationId = 460, LocationNumber = 460, Name = "Location 460", ShortName = "LOC460"},
                            new {LegacyLocationId = 461, LocationNumber = 461, Name = "Location 461", ShortName = "LOC461"},
                            new {LegacyLocationId = 462, LocationNumber = 462, Name = "Location 462", ShortName = "LOC462"},
                            new {LegacyLocationId = 463, LocationNumber = 463, Name = "Location 463", ShortName = "LOC463"},
                            new {LegacyLocationId = 464, LocationNumber = 464, Name = "Location 464", ShortName = "LOC464"},
                            new {LegacyLocationId = 465, LocationNumber = 465, Name = "Location 465", ShortName = "LOC465"},
                            new {LegacyLocationId = 466, LocationNumber = 466, Name = "Location 466", ShortName = "LOC466"},
                            new {LegacyLocationId = 467, LocationNumber = 467, Name = "Location 467", ShortName = "LOC467"},
                            new {LegacyLocationId = 468, LocationNumber = 468, Name = "Location 468", ShortName = "LOC468"},
                            new {LegacyLocationId = 469, LocationNumber = 469, Name = "Location 469", ShortName = "LOC469"},
                            new {LegacyLocationId = 470, LocationNumber = 470, Name = "Location 470", ShortName = "LOC470"},
                            new {LegacyLocationId = 471, LocationNumber = 471, Name = "Location 471", ShortName = "LOC471"},
                            new {LegacyLocationId = 472, LocationNumber = 472, Name = "Location 472", ShortName = "LOC472"},
                            new {LegacyLocationId = 473, LocationNumber = 473, Name = "Location 473", ShortName = "LOC473"},
                            new {LegacyLocationId = 474, LocationNumber = 474, Name = "Location 474", ShortName = "LOC474"},
                            new {LegacyLocationId = 475, LocationNumber = 475, Name = "Location 475", ShortName = "LOC475"},
                            new {LegacyLocationId = 476, LocationNumber = 476, Name = "Location 476", ShortName = "LOC476"},
                            new {LegacyLocationId = 477, LocationNumber = 477, Name = "Location 477", ShortName = "LOC477"},
                            new {LegacyLocationId = 478, LocationNumber = 478, Name = "Location 478", ShortName = "LOC478"},
                            new {LegacyLocationId = 479, LocationNumber = 479, Name = "Location 479", ShortName = "LOC479"},
                            new {LegacyLocationId = 480, LocationNumber = 480, Name = "Location 480", ShortName = "LOC480"},
                            new {LegacyLocationId = 481, LocationNumber = 481, Name = "Location 481", ShortName = "LOC481"},
                            new {LegacyLocationId = 482, LocationNumber = 482, Name = "Location 482", ShortName = "LOC482"},
                            new {LegacyLocationId = 483, LocationNumber = 483, Name = "Location 483", ShortName = "LOC483"},
                            new {LegacyLocationId = 484, LocationNumber = 484, Name = "Location 484", ShortName = "LOC484"},
                            new {LegacyLocationId = 485, LocationNumber = 485, Name = "Location 485", ShortName = "LOC485"},
                            new {LegacyLocationId = 486, LocationNumber = 486, Name = "Location 486", ShortName = "LOC486"},
                            new {LegacyLocationId = 487, LocationNumber = 487, Name = "Location 487", ShortName = "LOC487"},
                            new {LegacyLocationId = 488, LocationNumber = 488, Name = "Location 488", ShortName = "LOC488"},
                            new {LegacyLocationId = 489, LocationNumber = 489, Name = "Location 489", ShortName = "LOC489"},
                            new {LegacyLocationId = 490, LocationNumber = 490, Name = "Location 490", ShortName = "LOC490"},
                            new {LegacyLocationId = 491, LocationNumber = 491, Name = "Location 491", ShortName = "LOC491"},
                            new {LegacyLocationId = 492, LocationNumber = 492, Name = "Location 492", ShortName = "LOC492"},
                            new {LegacyLocationId = 493, LocationNumber = 493, Name = "Location 493", ShortName = "LOC493"},
                            new {LegacyLocationId = 494, LocationNumber = 494, Name = "Location 494", ShortName = "LOC494"},
                            new {LegacyLocationId = 495, LocationNumber = 495, Name = "Location 495", ShortName = "LOC495"},
                            new {LegacyLocationId = 496, LocationNumber = 496, Name = "Location 496", ShortName = "LOC496"},
                            new {LegacyLocationId = 497, LocationNumber = 497, Name = "Location 497", ShortName = "LOC497"},
                            new {LegacyLocationId = 498, LocationNumber = 498, Name = "Location 498", ShortName = "LOC498"},
                            new {LegacyLocationId = 499, LocationNumber = 499, Name = "Location 499", ShortName = "LOC499"},
                            new {LegacyLocationId = 500, LocationNumber = 500, Name = "Location 500", ShortName = "LOC500"},
                            new {LegacyLocationId = 501, LocationNumber = 501, Name = "Location 501", ShortName = "LOC501"},
                            new {LegacyLocationId = 502, LocationNumber = 502, Name = "Location 502", ShortName = "LOC502"},
                            new {LegacyLocationId = 503, LocationNumber = 503, Name = "Location 503", ShortName = "LOC503"},
                            new {LegacyLocationId = 504, LocationNumber = 504, Name = "Location 504", ShortName = "LOC504"},
                            new {LegacyLocationId = 505, LocationNumber = 505, Name = "Location 505", ShortName = "LOC505"},
                            new {LegacyLocationId = 506, LocationNumber = 506, Name = "Location 506", ShortName = "LOC506"},
                            new {LegacyLocationId = 507, LocationNumber = 507, Name = "Location 507", ShortName = "LOC507"},
                            new {LegacyLocationId = 508, LocationNumber = 508, Name = "Location 508", ShortName = "LOC508"},
                            new {LegacyLocationId = 509, LocationNumber = 509, Name = "Location 509", ShortName = "LOC509"},
                            new {LegacyLocationId = 510, LocationNumber = 510, Name = "Location 510", ShortName = "LOC510"},
                            new {LegacyLocationId = 511, LocationNumber = 511, Name = "Location 511", ShortName = "LOC511"},
                            new {LegacyLocationId = 512, LocationNumber = 512, Name = "Location 512", ShortName = "LOC512"},
                            new {LegacyLocationId = 513, LocationNumber = 513, Name = "Location 513", ShortName = "LOC513"},
                            new {LegacyLocationId = 514, LocationNumber = 514, Name = "Location 514", ShortName = "LOC514"},
                            new {LegacyLocationId = 515, LocationNumber = 515, Name = "Location 515", ShortName = "LOC515"},
                            new {LegacyLocationId = 516, LocationNumber = 516, Name = "Location 516", ShortName = "LOC516"},
                            new {LegacyLocationId = 517, LocationNumber = 517, Name = "Location 517", ShortName = "LOC517"},
                            new {LegacyLocationId = 518, LocationNumber = 518, Name = "Location 518", ShortName = "LOC518"},
                            new {LegacyLocationId = 519, LocationNumber = 519, Name = "Location 519", ShortName = "LOC519"},
                            new {LegacyLocationId = 520, LocationNumber = 520, Name = "Location 520", ShortName = "LOC520"},
                            new {LegacyLocationId = 521, LocationNumber = 521, Name = "Location 521", ShortName = "LOC521"},
                            new {LegacyLocationId = 522, LocationNumber = 522, Name = "Location 522", ShortName = "LOC522"},
                            new {LegacyLocationId = 523, LocationNumber = 523, Name = "Location 523", ShortName = "LOC523"},
                            new {LegacyLocationId = 524, LocationNumber = 524, Name = "Location 524", ShortName = "LOC524"},
                            new {LegacyLocationId = 525, LocationNumber = 525, Name = "Location 525", ShortName = "LOC525"},
                            new {LegacyLocationId = 526, LocationNumber = 526, Name = "Location 526", ShortName = "LOC526"},
                            new {LegacyLocationId = 527, LocationNumber = 527, Name = "Location 527", ShortName = "LOC527"},
                            new {LegacyLocationId = 528, LocationNumber = 528, Name = "Location 528", ShortName = "LOC528"},
                            new {LegacyLocationId = 529, LocationNumber = 529, Name = "Location 529", ShortName = "LOC529"},
                            new {LegacyLocationId = 530, LocationNumber = 530, Name = "Location 530", ShortName = "LOC530"},
                            new {LegacyLocationId = 531, LocationNumber = 531, Name = "Location 531", ShortName = "LOC531"},
                            new {LegacyLocationId = 532, LocationNumber = 532, Name = "Location 532", ShortName = "LOC532"},
                            new {LegacyLocationId = 533, LocationNumber = 533, Name = "Location 533", ShortName = "LOC533"},
                            new {LegacyLocationId = 534, LocationNumber = 534, Name = "Location 534", ShortName = "LOC534"},
                            new {LegacyLocationId = 535, LocationNumber = 535, Name = "Location 535", ShortName = "LOC535"},
                            new {LegacyLocationId = 536, LocationNumber = 536, Name = "Location 536", ShortName = "LOC536"},
                            new {LegacyLocationId = 537, LocationNumber = 537, Name = "Location 537", ShortName = "LOC537"},
                            new {LegacyLocationId = 538, LocationNumber = 538, Name = "Location 538", ShortName = "LOC538"},
                            new {LegacyLocationId = 539, LocationNumber = 539, Name = "Location 539", ShortName = "LOC539"},
                            new {LegacyLocationId = 540, LocationNumber = 540, Name = "Location 540", ShortName = "LOC540"},
                            new {LegacyLocationId = 541, LocationNumber = 541, Name = "Location 541", ShortName = "LOC541"},
                            new {LegacyLocationId = 542, LocationNumber = 542, Name = "Location 542", ShortName = "LOC542"},
                            new {LegacyLocationId = 543, LocationNumber = 543, Name = "Location 543", ShortName = "LOC543"},
                            new {LegacyLocationId = 544, LocationNumber = 544, Name = "Location 544", ShortName = "LOC544"},
                            new {LegacyLocationId = 545, LocationNumber = 545, Name = "Location 545", ShortName = "LOC545"},
                            new {LegacyLocationId = 546, LocationNumber = 546, Name = "Location 546", ShortName = "LOC546"},
                            new {LegacyLocationId = 547, LocationNumber = 547, Name = "Location 547", ShortName = "LOC547"},
                            new {LegacyLocationId = 548, LocationNumber = 548, Name = "Location 548", ShortName = "LOC548"},
                            new {LegacyLocationId = 549, LocationNumber = 549, Name = "Location 549", ShortName = "LOC549"},
                            new {LegacyLocationId = 550, LocationNumber = 550, Name = "Location 550", ShortName = "LOC550"},
                            new {LegacyLocationId = 551, LocationNumber = 551, Name = "Location 551", ShortName = "LOC551"},
                            new {LegacyLocationId = 552, LocationNumber = 552, Name = "Location 552", ShortName = "LOC552"},
                            new {LegacyLocationId = 553, LocationNumber = 553, Name = "Location 553", ShortName = "LOC553"},
                            new {LegacyLocationId = 554, LocationNumber = 554, Name = "Location 554", ShortName = "LOC554"},
                            new {LegacyLocationId = 555, LocationNumber = 555, Name = "Location 555", ShortName = "LOC555"},
                            new {LegacyLocationId = 556, LocationNumber = 556, Name = "Location 556", ShortName = "LOC556"},
                            new {LegacyLocationId = 557, LocationNumber = 557, Name = "Location 557", ShortName = "LOC557"},
                            new {LegacyLocationId = 558, LocationNumber = 558, Name = "Location 558", ShortName = "LOC558"},
                            new {LegacyLocationId = 559, LocationNumber = 559, Name = "Location 559", ShortName = "LOC559"},
                            new {LegacyLocationId = 560, LocationNumber = 560, Name = "Location 560", ShortName = "LOC560"},
                            new {LegacyLocationId = 561, LocationNumber = 561, Name = "Location 561", ShortName = "LOC561"},
                            new {LegacyLocationId = 562, LocationNumber = 562, Name = "Location 562", ShortName = "LOC562"},
                            new {LegacyLocationId = 563, LocationNumber = 563, Name = "Location 563", ShortName = "LOC563"},
                            new {LegacyLocationId = 564, LocationNumber = 564, Name = "Location 564", ShortName = "LOC564"},
                            new {LegacyLocationId = 565, LocationNumber = 565, Name = "Location 565", ShortName = "LOC565"},
                            new {LegacyLocationId = 566, LocationNumber = 566, Name = "Location 566", ShortName = "LOC566"},
                            new {LegacyLocationId = 567, LocationNumber = 567, Name = "Location 567", ShortName = "LOC567"},
                            new {LegacyLocationId = 568, LocationNumber = 568, Name = "Location 568", ShortName = "LOC568"},
                            new {LegacyLocationId = 569, LocationNumber = 569, Name = "Location 569", ShortName = "LOC569"},
                            new {LegacyLocationId = 570, LocationNumber = 570, Name = "Location 570", ShortName = "LOC570"},
                            new {LegacyLocationId = 571, LocationNumber = 571, Name = "Location 571", ShortName = "LOC571"},
                            new {LegacyLocationId = 572, LocationNumber = 572, Name = "Location 572", ShortName = "LOC572"},
                            new {LegacyLocationId = 573, LocationNumber = 573, Name = "Location 573", ShortName = "LOC573"},
                            new {LegacyLocationId = 574, LocationNumber = 574, Name = "Location 574", ShortName = "LOC574"},
                            new {LegacyLocationId = 575, LocationNumber = 575, Name = "Location 575", ShortName = "LOC575"},
                            new {LegacyLocationId = 576, LocationNumber = 576, Name = "Location 576", ShortName = "LOC576"},
                            new {LegacyLocationId = 577, LocationNumber = 577, Name = "Location 577", ShortName = "LOC577"},
                            new {LegacyLocationId = 578, LocationNumber = 578, Name = "Location 578", ShortName = "LOC578"},
                            new {LegacyLocationId = 579, LocationNumber = 579, Name = "Location 579", ShortName = "LOC579"},
                            new {LegacyLocationId = 580, LocationNumber = 580, Name = "Location 580", ShortName = "LOC580"},
                            new {LegacyLocationId = 581, LocationNumber = 581, Name = "Location 581", ShortName = "LOC581"},
                            new {LegacyLocationId = 582, LocationNumber = 582, Name = "Location 582", ShortName = "LOC582"},
                            new {LegacyLocationId = 583, LocationNumber = 583, Name = "Location 583", ShortName = "LOC583"},
                            new {LegacyLocationId = 584, LocationNumber = 584, Name = "Location 584", ShortName = "LOC584"},
                            new {LegacyLocationId = 585, LocationNumber = 585, Name = "Location 585", ShortName = "LOC585"},
                            new {LegacyLocationId = 586, LocationNumber = 586, Name = "Location 586", ShortName = "LOC586"},
                            new {LegacyLocationId = 587, LocationNumber = 587, Name = "Location 587", ShortName = "LOC587"},
                            new {LegacyLocationId = 588, LocationNumber = 588, Name = "Location 588", ShortName = "LOC588"},
                            new {LegacyLocationId = 589, LocationNumber = 589, Name = "Location 589", ShortName = "LOC589"},
                            new {LegacyLocationId = 590, LocationNumber = 590, Name = "Location 590", ShortName = "LOC590"},
                            new {LegacyLocationId = 591, LocationNumber = 591, Name = "Location 591", ShortName = "LOC591"},
                            new {LegacyLocationId = 592, LocationNumber = 592, Name = "Location 592", ShortName = "LOC592"},
                            new {LegacyLocationId = 593, LocationNumber = 593, Name = "Location 593", ShortName = "LOC593"},
                            new {LegacyLocationId = 594, LocationNumber = 594, Name = "Location 594", ShortName = "LOC594"},
                            new {LegacyLocationId = 595, LocationNumber = 595, Name = "Location 595", ShortName = "LOC595"},
                            new {LegacyLocationId = 596, LocationNumber = 596, Name = "Location 596", ShortName = "LOC596"},
                            new {LegacyLocationId = 597, LocationNumber = 597, Name = "Location 597", ShortName = "LOC597"},
                            new {LegacyLocationId = 598, LocationNumber = 598, Name = "Location 598", ShortName = "LOC598"},
                            new {LegacyLocationId = 599, LocationNumber = 599, Name = "Location 599", ShortName = "LOC599"},
                            new {LegacyLocationId = 600, LocationNumber = 600, Name = "Location 600", ShortName = "LOC600"},
                            new {LegacyLocationId = 601, LocationNumber = 601, Name = "Location 601", ShortName = "LOC601"},
                            new {LegacyLocationId = 602, LocationNumber = 602, Name = "Location 602", ShortName = "LOC602"},
                            new {LegacyLocationId = 603, LocationNumber = 603, Name = "Location 603", ShortName = "LOC603"},
                            new {LegacyLocationId = 604, LocationNumber = 604, Name = "Location 604", ShortName = "LOC604"},
                            new {LegacyLocationId = 605, LocationNumber = 605, Name = "Location 605", ShortName = "LOC605"},
                            new {LegacyLocationId = 606, LocationNumber = 606, Name = "Location 606", ShortName = "LOC606"},
                            new {LegacyLocationId = 607, LocationNumber = 607, Name = "Location 607", ShortName = "LOC607"},
                            new {LegacyLocationId = 608, LocationNumber = 608, Name = "Location 608", ShortName = "LOC608"},
                            new {LegacyLocationId = 609, LocationNumber = 609, Name = "Location 609", ShortName = "LOC609"},
                            new {LegacyLocationId = 610, LocationNumber = 610, Name = "Location 610", ShortName = "LOC610"},
                            new {LegacyLocationId = 611, LocationNumber = 611, Name = "Location 611", ShortName = "LOC611"},
                            new {LegacyLocationId = 612, LocationNumber = 612, Name = "Location 612", ShortName = "LOC612"},
                            new {LegacyLocationId = 613, LocationNumber = 613, Name = "Location 613", ShortName = "LOC613"},
                            new {LegacyLocationId = 614, LocationNumber = 614, Name = "Location 614", ShortName = "LOC614"},
                            new {LegacyLocationId = 615, LocationNumber = 615, Name = "Location 615", ShortName = "LOC615"},
                            new {LegacyLocationId = 616, LocationNumber = 616, Name = "Location 616", ShortName = "LOC616"},
                            new {LegacyLocationId = 617, LocationNumber = 617, Name = "Location 617", ShortName = "LOC617"},
                            new {LegacyLocationId = 618, LocationNumber = 618, Name = "Location 618", ShortName = "LOC618"},
                            new {LegacyLocationId = 619, LocationNumber = 619, Name = "Location 619", ShortName = "LOC619"},
                            new {LegacyLocationId = 620, LocationNumber = 620, Name = "Location 620", ShortName = "LOC620"},
                            new {LegacyLocationId = 621, LocationNumber = 621, Name = "Location 621", ShortName = "LOC621"},
                            new {LegacyLocationId = 622, LocationNumber = 622, Name = "Location 622", ShortName = "LOC622"},
                            new {LegacyLocationId = 623, LocationNumber = 623, Name = "Location 623", ShortName = "LOC623"},
                            new {LegacyLocationId = 624, LocationNumber = 624, Name = "Location 624", ShortName = "LOC624"},
                            new {LegacyLocationId = 625, LocationNumber = 625, Name = "Location 625", ShortName = "LOC625"},
                            new {LegacyLocationId = 626, LocationNumber = 626, Name = "Location 626", ShortName = "LOC626"},
                            new {LegacyLocationId = 627, LocationNumber = 627, Name = "Location 627", ShortName = "LOC627"},
                            new {LegacyLocationId = 628, LocationNumber = 628, Name = "Location 628", ShortName = "LOC628"},
                            new {LegacyLocationId = 629, LocationNumber = 629, Name = "Location 629", ShortName = "LOC629"},
                            new {LegacyLocationId = 630, LocationNumber = 630, Name = "Location 630", ShortName = "LOC630"},
                            new {LegacyLocationId = 631, LocationNumber = 631, Name = "Location 631", ShortName = "LOC631"},
                            new {LegacyLocationId = 632, LocationNumber = 632, Name = "Location 632", ShortName = "LOC632"},
                            new {LegacyLocationId = 633, LocationNumber = 633, Name = "Location 633", ShortName = "LOC633"},
                            new {LegacyLocationId = 634, LocationNumber = 634, Name = "Location 634", ShortName = "LOC634"},
                            new {LegacyLocationId = 635, LocationNumber = 635, Name = "Location 635", ShortName = "LOC635"},
                            new {LegacyLocationId = 636, LocationNumber = 636, Name = "Location 636", ShortName = "LOC636"},
                            new {LegacyLocationId = 637, LocationNumber = 637, Name = "Location 637", ShortName = "LOC637"},
                            new {LegacyLocationId = 638, LocationNumber = 638, Name = "Location 638", ShortName = "LOC638"},
                            new {LegacyLocationId = 639, LocationNumber = 639, Name = "Location 639", ShortName = "LOC639"},
                            new {LegacyLocationId = 640, LocationNumber = 640, Name = "Location 640", ShortName = "LOC640"},
                            new {LegacyLocationId = 641, LocationNumber = 641, Name = "Location 641", ShortName = "LOC641"},
                            new {LegacyLocationId = 642, LocationNumber = 642, Name = "Location 642", ShortName = "LOC642"},
                            new {LegacyLocationId = 643, LocationNumber = 643, Name = "Location 643", ShortName = "LOC643"},
                            new {LegacyLocationId = 644, LocationNumber = 644, Name = "Location 644", ShortName = "LOC644"},
                            new {LegacyLocationId = 645, LocationNumber = 645, Name = "Location 645", ShortName = "LOC645"},
                            new {LegacyLocationId = 646, LocationNumber = 646, Name = "Location 646", ShortName = "LOC646"},
                            new {LegacyLocationId = 647, LocationNumber = 647, Name = "Location 647", ShortName = "LOC647"},
                            new {LegacyLocationId = 648, LocationNumber = 648, Name = "Location 648", ShortName = "LOC648"},
                            new {LegacyLocationId = 649, LocationNumber = 649, Name = "Location 649", ShortName = "LOC649"},
                            new {LegacyLocationId = 650, LocationNumber = 650, Name = "Location 650", ShortName = "LOC650"},
                            new {LegacyLocationId = 651, LocationNumber = 651, Name = "Location 651", ShortName = "LOC651"},
                            new {LegacyLocationId = 652, LocationNumber = 652, Name = "Location 652", ShortName = "LOC652"},
                            new {LegacyLocationId = 653, LocationNumber = 653, Name = "Location 653", ShortName = "LOC653"},
                            new {LegacyLocationId = 654, LocationNumber = 654, Name = "Location 654", ShortName = "LOC654"},
                            new {LegacyLocationId = 655, LocationNumber = 655, Name = "Location 655", ShortName = "LOC655"},
                            new {LegacyLocationId = 656, LocationNumber = 656, Name = "Location 656", ShortName = "LOC656"},
                            new {LegacyLocationId = 657, LocationNumber = 657, Name = "Location 657", ShortName = "LOC657"},
                            new {LegacyLocationId = 658, LocationNumber = 658, Name = "Location 658", ShortName = "LOC658"},
                            new {LegacyLocationId = 659, LocationNumber = 659, Name = "Location 659", ShortName = "LOC659"},
                            new {LegacyLocationId = 660, LocationNumber = 660, Name = "Location 660", ShortName = "LOC660"},
                            new {LegacyLocationId = 661, LocationNumber = 661, Name = "Location 661", ShortName = "LOC661"},
                            new {LegacyLocationId = 662, LocationNumber = 662, Name = "Location 662", ShortName = "LOC662"},
                            new {LegacyLocationId = 663, LocationNumber = 663, Name = "Location 663", ShortName = "LOC663"},
                            new {LegacyLocationId = 664, LocationNumber = 664, Name = "Location 664", ShortName = "LOC664"},
                            new {LegacyLocationId = 665, LocationNumber = 665, Name = "Location 665", ShortName = "LOC665"},
                            new {LegacyLocationId = 666, LocationNumber = 666, Name = "Location 666", ShortName = "LOC666"},
                            new {LegacyLocationId = 667, LocationNumber = 667, Name = "Location 667", ShortName = "LOC667"},
                            new {LegacyLocationId = 668, LocationNumber = 668, Name = "Location 668", ShortName = "LOC668"},
                            new {LegacyLocationId = 669, LocationNumber = 669, Name = "Location 669", ShortName = "LOC669"},
                            new {LegacyLocationId = 670, LocationNumber = 670, Name = "Location 670", ShortName = "LOC670"},
                            new {LegacyLocationId = 671, LocationNumber = 671, Name = "Location 671", ShortName = "LOC671"},
                            new {LegacyLocationId = 672, LocationNumber = 672, Name = "Location 672", ShortName = "LOC672"},
                            new {LegacyLocationId = 673, LocationNumber = 673, Name = "Location 673", ShortName = "LOC673"},
                            new {LegacyLocationId = 674, LocationNumber = 674, Name = "Location 674", ShortName = "LOC674"},
                            new {LegacyLocationId = 675, LocationNumber = 675, Name = "Location 675", ShortName = "LOC675"},
                            new {LegacyLocationId = 676, LocationNumber = 676, Name = "Location 676", ShortName = "LOC676"},
                            new {LegacyLocationId = 677, LocationNumber = 677, Name = "Location 677", ShortName = "LOC677"},
                            new {LegacyLocationId = 678, LocationNumber = 678, Name = "Location 678", ShortName = "LOC678"},
                            new {LegacyLocationId = 679, LocationNumber = 679, Name = "Location 679", ShortName = "LOC679"},
                            new {LegacyLocationId = 680, LocationNumber = 680, Name = "Location 680", ShortName = "LOC680"},
                            new {LegacyLocationId = 681, LocationNumber = 681, Name = "Location 681", ShortName = "LOC681"},
                            new {LegacyLocationId = 682, LocationNumber = 682, Name = "Location 682", ShortName = "LOC682"},
                            new {LegacyLocationId = 683, LocationNumber = 683, Name = "Location 683", ShortName = "LOC683"},
                            new {LegacyLocationId = 684, LocationNumber = 684, Name = "Location 684", ShortName = "LOC684"},
                            new {LegacyLocationId = 685, LocationNumber = 685, Name = "Location 685", ShortName = "LOC685"},
                            new {LegacyLocationId = 686, LocationNumber = 686, Name = "Location 686", ShortName = "LOC686"},
                            new {LegacyLocationId = 687, LocationNumber = 687, Name = "Location 687", ShortName = "LOC687"},
                            new {LegacyLocationId = 688, LocationNumber = 688, Name = "Location 688", ShortName = "LOC688"},
                            new {LegacyLocationId = 689, LocationNumber = 689, Name = "Location 689", ShortName = "LOC689"},
                            new {LegacyLocationId = 690, LocationNumber = 690, Name = "Location 690", ShortName = "LOC690"},
                            new {LegacyLocationId = 691, LocationNumber = 691, Name = "Location 691", ShortName = "LOC691"},
                            new {LegacyLocationId = 692, LocationNumber = 692, Name = "Location 692", ShortName = "LOC692"},
                            new {LegacyLocationId = 693, LocationNumber = 693, Name = "Location 693", ShortName = "LOC693"},
                            new {LegacyLocationId = 694, LocationNumber = 694, Name = "Location 694", ShortName = "LOC694"},
                            new {LegacyLocationId = 695, LocationNumber = 695, Name = "Location 695", ShortName = "LOC695"},
                            new {LegacyLocationId = 696, LocationNumber = 696, Name = "Location 696", ShortName = "LOC696"},
                            new {LegacyLocationId = 697, LocationNumber = 697, Name = "Location 697", ShortName = "LOC697"},
                            new {LegacyLocationId = 698, LocationNumber = 698, Name = "Location 698", ShortName = "LOC698"},
                            new {LegacyLocationId = 699, LocationNumber = 699, Name = "Location 699", ShortName = "LOC699"},
                            new {LegacyLocationId = 700, LocationNumber = 700, Name = "Location 700", ShortName = "LOC700"},
                            new {LegacyLocationId = 701, LocationNumber = 701, Name = "Location 701", ShortName = "LOC701"},
                            new {LegacyLocationId = 702, LocationNumber = 702, Name = "Location 702", ShortName = "LOC702"},
                            new {LegacyLocationId = 703, LocationNumber = 703, Name = "Location 703", ShortName = "LOC703"},
                            new {LegacyLocationId = 704, LocationNumber = 704, Name = "Location 704", ShortName = "LOC704"},
                            new {LegacyLocationId = 705, LocationNumber = 705, Name = "Location 705", ShortName = "LOC705"},
                            new {LegacyLocationId = 706, LocationNumber = 706, Name = "Location 706", ShortName = "LOC706"},
                            new {LegacyLocationId = 707, LocationNumber = 707, Name = "Location 707", ShortName = "LOC707"},
                            new {LegacyLocationId = 708, LocationNumber = 708, Name = "Location 708", ShortName = "LOC708"},
                            new {LegacyLocationId = 709, LocationNumber = 709, Name = "Location 709", ShortName = "LOC709"},
                            new {LegacyLocationId = 710, LocationNumber = 710, Name = "Location 710", ShortName = "LOC710"},
                            new {LegacyLocationId = 711, LocationNumber = 711, Name = "Location 711", ShortName = "LOC711"},
                            new {LegacyLocationId = 712, LocationNumber = 712, Name = "Location 712", ShortName = "LOC712"},
                            new {LegacyLocationId = 713, LocationNumber = 713, Name = "Location 713", ShortName = "LOC713"},
                            new {LegacyLocationId = 714, LocationNumber = 714, Name = "Location 714", ShortName = "LOC714"},
                            new {LegacyLocationId = 715, LocationNumber = 715, Name = "Location 715", ShortName = "LOC715"},
                            new {LegacyLocationId = 716, LocationNumber = 716, Name = "Location 716", ShortName = "LOC716"},
                            new {LegacyLocationId = 717, LocationNumber = 717, Name = "Location 717", ShortName = "LOC717"},
                            new {LegacyLocationId = 718, LocationNumber = 718, Name = "Location 718", ShortName = "LOC718"},
                            new {LegacyLocationId = 719, LocationNumber = 719, Name = "Location 719", ShortName = "LOC719"},
                            new {LegacyLocationId = 720, LocationNumber = 720, Name = "Location 720", ShortName = "LOC720"},
                            new {LegacyLocationId = 721, LocationNumber = 721, Name = "Location 721", ShortName = "LOC721"},
                            new {LegacyLocationId = 722, LocationNumber = 722, Name = "Location 722", ShortName = "LOC722"},
                            new {LegacyLocationId = 723, LocationNumber = 723, Name = "Location 723", ShortName = "LOC723"},
                            new {LegacyLocationId = 724, LocationNumber = 724, Name = "Location 724", ShortName = "LOC724"},
                            new {LegacyLocationId = 725, LocationNumber = 725, Name = "Location 725", ShortName = "LOC725"},
                            new {LegacyLocationId = 726, LocationNumber = 726, Name = "Location 726", ShortName = "LOC726"},
                            new {LegacyLocationId = 727, LocationNumber = 727, Name = "Location 727", ShortName = "LOC727"},
                            new {LegacyLocationId = 728, LocationNumber = 728, Name = "Location 728", ShortName = "LOC728"},
                            new {LegacyLocationId = 729, LocationNumber = 729, Name = "Location 729", ShortName = "LOC729"},
                            new {LegacyLocationId = 730, LocationNumber = 730, Name = "Location 730", ShortName = "LOC730"},
                            new {LegacyLocationId = 731, LocationNumber = 731, Name = "Location 731", ShortName = "LOC731"},
                            new {LegacyLocationId = 732, LocationNumber = 732, Name = "Location 732", ShortName = "LOC732"},
                            new {LegacyLocationId = 733, LocationNumber = 733, Name = "Location 733", ShortName = "LOC733"},
                            new {LegacyLocationId = 734, LocationNumber = 734, Name = "Location 734", ShortName = "LOC734"},
                            new {LegacyLocationId = 735, LocationNumber = 735, Name = "Location 735", ShortName = "LOC735"},
                            new {LegacyLocationId = 736, LocationNumber = 736, Name = "Location 736", ShortName = "LOC736"},
                            new {LegacyLocationId = 737, LocationNumber = 737, Name = "Location 737", ShortName = "LOC737"},
                            new {LegacyLocationId = 738, LocationNumber = 738, Name = "Location 738", ShortName = "LOC738"},
                            new {LegacyLocationId = 739, LocationNumber = 739, Name = "Location 739", ShortName = "LOC739"},
                            new {LegacyLocationId = 740, LocationNumber = 740, Name = "Location 740", ShortName = "LOC740"},
                            new {LegacyLocationId = 741, LocationNumber = 741, Name = "Location 741", ShortName = "LOC741"},
                            new {LegacyLocationId = 742, LocationNumber = 742, Name = "Location 742", ShortName = "LOC742"},
                            new {LegacyLocationId = 743, LocationNumber = 743, Name = "Location 743", ShortName = "LOC743"},
                            new {LegacyLocationId = 744, LocationNumber = 744, Name = "Location 744", ShortName = "LOC744"},
                            new {LegacyLocationId = 745, LocationNumber = 745, Name = "Location 745", ShortName = "LOC745"},
                            new {LegacyLocationId = 746, LocationNumber = 746, Name = "Location 746", ShortName = "LOC746"},
                            new {LegacyLocationId = 747, LocationNumber = 747, Name = "Location 747", ShortName = "LOC747"},
                            new {LegacyLocationId = 748, LocationNumber = 748, Name = "Location 748", ShortName = "LOC748"},
                            new {LegacyLocationId = 749, LocationNumber = 749, Name = "Location 749", ShortName = "LOC749"},
                            new {LegacyLocationId = 750, LocationNumber = 750, Name = "Location 750", ShortName = "LOC750"},
                            new {LegacyLocationId = 751, LocationNumber = 751, Name = "Location 751", ShortName = "LOC751"},
                            new {LegacyLocationId = 752, LocationNumber = 752, Name = "Location 752", ShortName = "LOC752"},
                            new {LegacyLocationId = 753, LocationNumber = 753, Name = "Location 753", ShortName = "LOC753"},
                            new {LegacyLocationId = 754, LocationNumber = 754, Name = "Location 754", ShortName = "LOC754"},
                            new {LegacyLocationId = 755, LocationNumber = 755, Name = "Location 755", ShortName = "LOC755"},
                            new {LegacyLocationId = 756, LocationNumber = 756, Name = "Location 756", ShortName = "LOC756"},
                            new {LegacyLocationId = 757, LocationNumber = 757, Name = "Location 757", ShortName = "LOC757"},
                            new {LegacyLocationId = 758, LocationNumber = 758, Name = "Location 758", ShortName = "LOC758"},
                            new {LegacyLocationId = 759, LocationNumber = 759, Name = "Location 759", ShortName = "LOC759"},
                            new {LegacyLocationId = 760, LocationNumber = 760, Name = "Location 760", ShortName = "LOC760"},
                            new {LegacyLocationId = 761, LocationNumber = 761, Name = "Location 761", ShortName = "LOC761"},
                            new {LegacyLocationId = 762, LocationNumber = 762, Name = "Location 762", ShortName = "LOC762"},
                            new {LegacyLocationId = 763, LocationNumber = 763, Name = "Location 763", ShortName = "LOC763"},
                            new {LegacyLocationId = 764, LocationNumber = 764, Name = "Location 764", ShortName = "LOC764"},
                            new {LegacyLocationId = 765, LocationNumber = 765, Name = "Location 765", ShortName = "LOC765"},
                            new {LegacyLocationId = 766, LocationNumber = 766, Name = "Location 766", ShortName = "LOC766"},
                            new {LegacyLocationId = 767, LocationNumber = 767, Name = "Location 767", ShortName = "LOC767"},
                            new {LegacyLocationId = 768, LocationNumber = 768, Name = "Location 768", ShortName = "LOC768"},
                            new {LegacyLocationId = 769, LocationNumber = 769, Name = "Location 769", ShortName = "LOC769"},
                            new {LegacyLocationId = 770, LocationNumber = 770, Name = "Location 770", ShortName = "LOC770"},
                            new {LegacyLocationId = 771, LocationNumber = 771, Name = "Location 771", ShortName = "LOC771"},
                            new {LegacyLocationId = 772, LocationNumber = 772, Name = "Location 772", ShortName = "LOC772"},
                            new {LegacyLocationId = 773, LocationNumber = 773, Name = "Location 773", ShortName = "LOC773"},
                            new {LegacyLocationId = 774, LocationNumber = 774, Name = "Location 774", ShortName = "LOC774"},
                            new {LegacyLocationId = 775, LocationNumber = 775, Name = "Location 775", ShortName = "LOC775"},
                            new {LegacyLocationId = 776, LocationNumber = 776, Name = "Location 776", ShortName = "LOC776"},
                            new {LegacyLocationId = 777, LocationNumber = 777, Name = "Location 777", ShortName = "LOC777"},
                            new {LegacyLocationId = 778, LocationNumber = 778, Name = "Location 778", ShortName = "LOC778"},
                            new {LegacyLocationId = 779, LocationNumber = 779, Name = "Location 779", ShortName = "LOC779"},
                            new {LegacyLocationId = 780, LocationNumber = 780, Name = "Location 780", ShortName = "LOC780"},
                            new {LegacyLocationId = 781, LocationNumber = 781, Name = "Location 781", ShortName = "LOC781"},
                            new {LegacyLocationId = 782, LocationNumber = 782, Name = "Location 782", ShortName = "LOC782"},
                            new {LegacyLocationId = 783, LocationNumber = 783, Name = "Location 783", ShortName = "LOC783"},
                            new {LegacyLocationId = 784, LocationNumber = 784, Name = "Location 784", ShortName = "LOC784"},
                            new {LegacyLocationId = 785, LocationNumber = 785, Name = "Location 785", ShortName = "LOC785"},
                            new {LegacyLocationId = 786, LocationNumber = 786, Name = "Location 786", ShortName = "LOC786"},
                            new {LegacyLocationId = 787, LocationNumber = 787, Name = "Location 787", ShortName = "LOC787"},
                            new {LegacyLocationId = 788, LocationNumber = 788, Name = "Location 788", ShortName = "LOC788"},
                            new {LegacyLocationId = 789, LocationNumber = 789, Name = "Location 789", ShortName = "LOC789"},
                            new {LegacyLocationId = 790, LocationNumber = 790, Name = "Location 790", ShortName = "LOC790"},
                            new {LegacyLocationId = 791, LocationNumber = 791, Name = "Location 791", ShortName = "LOC791"},
                            new {LegacyLocationId = 792, LocationNumber = 792, Name = "Location 792", ShortName = "LOC792"},
                            new {LegacyLocationId = 793, LocationNumber = 793, Name = "Location 793", ShortName = "LOC793"},
                            new {LegacyLocationId = 794, LocationNumber = 794, Name = "Location 794", ShortName = "LOC794"},
                            new {LegacyLocationId = 795, LocationNumber = 795, Name = "Location 795", ShortName = "LOC795"},
                            new {LegacyLocationId = 796, LocationNumber = 796, Name = "Location 796", ShortName = "LOC796"},
                            new {LegacyLocationId = 797, LocationNumber = 797, Name = "Location 797", ShortName = "LOC797"},
                            new {LegacyLocationId = 798, LocationNumber = 798, Name = "Location 798", ShortName = "LOC798"},
                            new {LegacyLocationId = 799, LocationNumber = 799, Name = "Location 799", ShortName = "LOC799"},
                            new {LegacyLocationId = 800, LocationNumber = 800, Name = "Location 800", ShortName = "LOC800"},
                            new {LegacyLocationId = 801, LocationNumber = 801, Name = "Location 801", ShortName = "LOC801"},
                            new {LegacyLocationId = 802, LocationNumber = 802, Name = "Location 802", ShortName = "LOC802"},
                            new {LegacyLocationId = 803, LocationNumber = 803, Name = "Location 803", ShortName = "LOC803"},
                            new {LegacyLocationId = 804, LocationNumber = 804, Name = "Location 804", ShortName = "LOC804"},
                            new {LegacyLocationId = 805, LocationNumber = 805, Name = "Location 805", ShortName = "LOC805"},
                            new {LegacyLocationId = 806, LocationNumber = 806, Name = "Location 806", ShortName = "LOC806"},
                            new {LegacyLocationId = 807, LocationNumber = 807, Name = "Location 807", ShortName = "LOC807"},
                            new {LegacyLocationId = 808, LocationNumber = 808, Name = "Location 808", ShortName = "LOC808"},
                            new {LegacyLocationId = 809, LocationNumber = 809, Name = "Location 809", ShortName = "LOC809"},
                            new {LegacyLocationId = 810, LocationNumber = 810, Name = "Location 810", ShortName = "LOC810"},
                            new {LegacyLocationId = 811, LocationNumber = 811, Name = "Location 811", ShortName = "LOC811"},
                            new {LegacyLocationId = 812, LocationNumber = 812, Name = "Location 812", ShortName = "LOC812"},
                            new {LegacyLocationId = 813, LocationNumber = 813, Name = "Location 813", ShortName = "LOC813"},
                            new {LegacyLocationId = 814, LocationNumber = 814, Name = "Location 814", ShortName = "LOC814"},
                            new {LegacyLocationId = 815, LocationNumber = 815, Name = "Location 815", ShortName = "LOC815"},
                            new {LegacyLocationId = 816, LocationNumber = 816, Name = "Location 816", ShortName = "LOC816"},
                            new {LegacyLocationId = 817, LocationNumber = 817, Name = "Location 817", ShortName = "LOC817"},
                            new {LegacyLocationId = 818, LocationNumber = 818, Name = "Location 818", ShortName = "LOC818"},
                            new {LegacyLocationId = 819, LocationNumber = 819, Name = "Location 819", ShortName = "LOC819"},
                            new {LegacyLocationId = 820, LocationNumber = 820, Name = "Location 820", ShortName = "LOC820"},
                            new {LegacyLocationId = 821, LocationNumber = 821, Name = "Location 821", ShortName = "LOC821"},
                            new {LegacyLocationId = 822, LocationNumber = 822, Name = "Location 822", ShortName = "LOC822"},
                            new {LegacyLocationId = 823, LocationNumber = 823, Name = "Location 823", ShortName = "LOC823"},
                            new {LegacyLocationId = 824, LocationNumber = 824, Name = "Location 824", ShortName = "LOC824"},
                            new {LegacyLocationId = 825, LocationNumber = 825, Name = "Location 825", ShortName = "LOC825"},
                            new {LegacyLocationId = 826, LocationNumber = 826, Name = "Location 826", ShortName = "LOC826"},
                            new {LegacyLocationId = 827, LocationNumber = 827, Name = "Location 827", ShortName = "LOC827"},
                            new {LegacyLocationId = 828, LocationNumber = 828, Name = "Location 828", ShortName = "LOC828"},
                            new {LegacyLocationId = 829, LocationNumber = 829, Name = "Location 829", ShortName = "LOC829"},
                            new {LegacyLocationId = 830, LocationNumber = 830, Name = "Location 830", ShortName = "LOC830"},
                            new {LegacyLocationId = 831, LocationNumber = 831, Name = "Location 831", ShortName = "LOC831"},
                            new {LegacyLocationId = 832, LocationNumber = 832, Name = "Location 832", ShortName = "LOC832"},
                            new {LegacyLocationId = 833, LocationNumber = 833, Name = "Location 833", ShortName = "LOC833"},
                            new {LegacyLocationId = 834, LocationNumber = 834, Name = "Location 834", ShortName = "LOC834"},
                            new {LegacyLocationId = 835, LocationNumber = 835, Name = "Location 835", ShortName = "LOC835"},
                            new {LegacyLocationId = 836, LocationNumber = 836, Name = "Location 836", ShortName = "LOC836"},
                            new {LegacyLocationId = 837, LocationNumber = 837, Name = "Location 837", ShortName = "LOC837"},
                            new {LegacyLocationId = 838, LocationNumber = 838, Name = "Location 838", ShortName = "LOC838"},
                            new {LegacyLocationId = 839, LocationNumber = 839, Name = "Location 839", ShortName = "LOC839"},
                            new {LegacyLocationId = 840, LocationNumber = 840, Name = "Location 840", ShortName = "LOC840"},
                            new {LegacyLocationId = 841, LocationNumber = 841, Name = "Location 841", ShortName = "LOC841"},
                            new {LegacyLocationId = 842, LocationNumber = 842, Name = "Location 842", ShortName = "LOC842"},
                            new {LegacyLocationId = 843, LocationNumber = 843, Name = "Location 843", ShortName = "LOC843"},
                            new {LegacyLocationId = 844, LocationNumber = 844, Name = "Location 844", ShortName = "LOC844"},
                            new {LegacyLocationId = 845, LocationNumber = 845, Name = "Location 845", ShortName = "LOC845"},
                            new {LegacyLocationId = 846, LocationNumber = 846, Name = "Location 846", ShortName = "LOC846"},
                            new {LegacyLocationId = 847, LocationNumber = 847, Name = "Location 847", ShortName = "LOC847"},
                            new {LegacyLocationId = 848, LocationNumber = 848, Name = "Location 848", ShortName = "LOC848"},
                            new {LegacyLocationId = 849, LocationNumber = 849, Name = "Location 849", ShortName = "LOC849"},
                            new {LegacyLocationId = 850, LocationNumber = 850, Name = "Location 850", ShortName = "LOC850"},
                            new {LegacyLocationId = 851, LocationNumber = 851, Name = "Location 851", ShortName = "LOC851"},
                            new {LegacyLocationId = 852, LocationNumber = 852, Name = "Location 852", ShortName = "LOC852"},
                            new {LegacyLocationId = 853, LocationNumber = 853, Name = "Location 853", ShortName = "LOC853"},
                            new {LegacyLocationId = 854, LocationNumber = 854, Name = "Location 854", ShortName = "LOC854"},
                            new {LegacyLocationId = 855, LocationNumber = 855, Name = "Location 855", ShortName = "LOC855"},
                            new {LegacyLocationId = 856, LocationNumber = 856, Name = "Location 856", ShortName = "LOC856"},
                            new {LegacyLocationId = 857, LocationNumber = 857, Name = "Location 857", ShortName = "LOC857"},
                            new {LegacyLocationId = 858, LocationNumber = 858, Name = "Location 858", ShortName = "LOC858"},
                            new {LegacyLocationId = 859, LocationNumber = 859, Name = "Location 859", ShortName = "LOC859"},
                            new {LegacyLocationId = 860, LocationNumber = 860, Name = "Location 860", ShortName = "LOC860"},
                            new {LegacyLocationId = 861, LocationNumber = 861, Name = "Location 861", ShortName = "LOC861"},
                            new {LegacyLocationId = 862, LocationNumber = 862, Name = "Location 862", ShortName = "LOC862"},
                            new {LegacyLocationId = 863, LocationNumber = 863, Name = "Location 863", ShortName = "LOC863"},
                            new {LegacyLocationId = 864, LocationNumber = 864, Name = "Location 864", ShortName = "LOC864"},
                            new {LegacyLocationId = 865, LocationNumber = 865, Name = "Location 865", ShortName = "LOC865"},
                            new {LegacyLocationId = 866, LocationNumber = 866, Name = "Location 866", ShortName = "LOC866"},
                            new {LegacyLocationId = 867, LocationNumber = 867, Name = "Location 867", ShortName = "LOC867"},
                            new {LegacyLocationId = 868, LocationNumber = 868, Name = "Location 868", ShortName = "LOC868"},
                            new {LegacyLocationId = 869, LocationNumber = 869, Name = "Location 869", ShortName = "LOC869"},
                            new {LegacyLocationId = 870, LocationNumber = 870, Name = "Location 870", ShortName = "LOC870"},
                            new {LegacyLocationId = 871, LocationNumber = 871, Name = "Location 871", ShortName = "LOC871"},
                            new {LegacyLocationId = 872, LocationNumber = 872, Name = "Location 872", ShortName = "LOC872"},
                            new {LegacyLocationId = 873, LocationNumber = 873, Name = "Location 873", ShortName = "LOC873"},
                            new {LegacyLocationId = 874, LocationNumber = 874, Name = "Location 874", ShortName = "LOC874"},
                            new {LegacyLocationId = 875, LocationNumber = 875, Name = "Location 875", ShortName = "LOC875"},
                            new {LegacyLocationId = 876, LocationNumber = 876, Name = "Location 876", ShortName = "LOC876"},
                            new {LegacyLocationId = 877, LocationNumber = 877, Name = "Location 877", ShortName = "LOC877"},
                            new {LegacyLocationId = 878, LocationNumber = 878, Name = "Location 878", ShortName = "LOC878"},
                            new {LegacyLocationId = 879, LocationNumber = 879, Name = "Location 879", ShortName = "LOC879"},
                            new {LegacyLocationId = 880, LocationNumber = 880, Name = "Location 880", ShortName = "LOC880"},
                            new {LegacyLocationId = 881, LocationNumber = 881, Name = "Location 881", ShortName = "LOC881"},
                            new {LegacyLocationId = 882, LocationNumber = 882, Name = "Location 882", ShortName = "LOC882"},
                            new {LegacyLocationId = 883, LocationNumber = 883, Name = "Location 883", ShortName = "LOC883"},
                            new {LegacyLocationId = 884, LocationNumber = 884, Name = "Location 884", ShortName = "LOC884"},
                            new {LegacyLocationId = 885, LocationNumber = 885, Name = "Location 885", ShortName = "LOC885"},
                            new {LegacyLocationId = 886, LocationNumber = 886, Name = "Location 886", ShortName = "LOC886"},
                            new {LegacyLocationId = 887, LocationNumber = 887, Name = "Location 887", ShortName = "LOC887"},
                            new {LegacyLocationId = 888, LocationNumber = 888, Name = "Location 888", ShortName = "LOC888"},
                            new {LegacyLocationId = 889, LocationNumber = 889, Name = "Location 889", ShortName = "LOC889"},
                            new {LegacyLocationId = 890, LocationNumber = 890, Name = "Location 890", ShortName = "LOC890"},
                            new {LegacyLocationId = 891, LocationNumber = 891, Name = "Location 891", ShortName = "LOC891"},
                            new {LegacyLocationId = 892, LocationNumber = 892, Name = "Location 892", ShortName = "LOC892"},
                            new {LegacyLocationId = 893, LocationNumber = 893, Name = "Location 893", ShortName = "LOC893"},
                            new {LegacyLocationId = 894, LocationNumber = 894, Name = "Location 894", ShortName = "LOC894"},
                            new {LegacyLocationId = 895, LocationNumber = 895, Name = "Location 895", ShortName = "LOC895"},
                            new {LegacyLocationId = 896, LocationNumber = 896, Name = "Location 896", ShortName = "LOC896"},
                            new {LegacyLocationId = 897, LocationNumber = 897, Name = "Location 897", ShortName = "LOC897"},
                            new {LegacyLocationId = 898, LocationNumber = 898, Name = "Location 898", ShortName = "LOC898"},
                            new {LegacyLocationId = 899, LocationNumber = 899, Name = "Location 899", ShortName = "LOC899"},
                            new {LegacyLocationId = 900, LocationNumber = 900, Name = "Location 900", ShortName = "LOC900"},
                            new {LegacyLocationId = 901, LocationNumber = 901, Name = "Location 901", ShortName = "LOC901"},
                            new {LegacyLocationId = 902, LocationNumber = 902, Name = "Location 902", ShortName = "LOC902"},
                            new {LegacyLocationId = 903, LocationNumber = 903, Name = "Location 903", ShortName = "LOC903"},
                            new {LegacyLocationId = 904, LocationNumber = 904, Name = "Location 904", ShortName = "LOC904"},
                            new {LegacyLocationId = 905, LocationNumber = 905, Name = "Location 905", ShortName = "LOC905"},
                            new {LegacyLocationId = 906, LocationNumber = 906, Name = "Location 906", ShortName = "LOC906"},
                            new {LegacyLocationId = 907, LocationNumber = 907, Name = "Location 907", ShortName = "LOC907"},
                            new {LegacyLocationId = 908, LocationNumber = 908, Name = "Location 908", ShortName = "LOC908"},
                            new {LegacyLocationId = 909, LocationNumber = 909, Name = "Location 909", ShortName = "LOC909"},
                            new {LegacyLocationId = 910, LocationNumber = 910, Name = "Location 910", ShortName = "LOC910"},
                            new {LegacyLocationId = 911, LocationNumber = 911, Name = "Location 911", ShortName = "LOC911"},
                            new {LegacyLocationId = 912, LocationNumber = 912, Name = "Location 912", ShortName = "LOC912"},
                            new {LegacyLocationId = 913, LocationNumber = 913, Name = "Location 913", ShortName = "LOC913"},
                            new {LegacyLocationId = 914, LocationNumber = 914, Name = "Location 914", ShortName = "LOC914"},
                            new {LegacyLocationId = 915, LocationNumber = 915, Name = "Location 915", ShortName = "LOC915"},
                            new {LegacyLocationId = 916, LocationNumber = 916, Name = "Location 916", ShortName = "LOC916"},
                            new {LegacyLocationId = 917, LocationNumber = 917, Name = "Location 917", ShortName = "LOC917"},
                            new {LegacyLocationId = 918, LocationNumber = 918, Name = "Location 918", ShortName = "LOC918"},
                            new {LegacyLocationId = 919, LocationNumber = 919, Name = "Location 919", ShortName = "LOC919"},
                            new {LegacyLocationId = 920, LocationNumber = 920, Name = "Location 920", ShortName = "LOC920"},
                            new {LegacyLocationId = 921, LocationNumber = 921, Name = "Location 921", ShortName = "LOC921"},
                            new {LegacyLocationId = 922, LocationNumber = 922, Name = "Location 922", ShortName = "LOC922"},
                            new {LegacyLocationId = 923, LocationNumber = 923, Name = "Location 923", ShortName = "LOC923"},
                            new {LegacyLocationId = 924, LocationNumber = 924, Name = "Location 924", ShortName = "LOC924"},
                            new {LegacyLocationId = 925, LocationNumber = 925, Name = "Location 925", ShortName = "LOC925"},
                            new {LegacyLocationId = 926, LocationNumber = 926, Name = "Location 926", ShortName = "LOC926"},
                            new {LegacyLocationId = 927, LocationNumber = 927, Name = "Location 927", ShortName = "LOC927"},
                            new {LegacyLocationId = 928, LocationNumber = 928, Name = "Location 928", ShortName = "LOC928"},
                            new {LegacyLocationId = 929, LocationNumber = 929, Name = "Location 929", ShortName = "LOC929"},
                            new {LegacyLocationId = 930, LocationNumber = 930, Name = "Location 930", ShortName = "LOC930"},
                            new {LegacyLocationId = 931, LocationNumber = 931, Name = "Location 931", ShortName = "LOC931"},
                            new {LegacyLocationId = 932, LocationNumber = 932, Name = "Location 932", ShortName = "LOC932"},
                            new {LegacyLocationId = 933, LocationNumber = 933, Name = "Location 933", ShortName = "LOC933"},
                            new {LegacyLocationId = 934, LocationNumber = 934, Name = "Location 934", ShortName = "LOC934"},
                            new {LegacyLocationId = 935, LocationNumber = 935, Name = "Location 935", ShortName = "LOC935"},
                            new {LegacyLocationId = 936, LocationNumber = 936, Name = "Location 936", ShortName = "LOC936"},
                            new {LegacyLocationId = 937, LocationNumber = 937, Name = "Location 937", ShortName = "LOC937"},
                            new {LegacyLocationId = 938, LocationNumber = 938, Name = "Location 938", ShortName = "LOC938"},
                            new {LegacyLocationId = 939, LocationNumber = 939, Name = "Location 939", ShortName = "LOC939"},
                            new {LegacyLocationId = 940, LocationNumber = 940, Name = "Location 940", ShortName = "LOC940"},
                            new {LegacyLocationId = 941, LocationNumber = 941, Name = "Location 941", ShortName = "LOC941"},
                            new {LegacyLocationId = 942, LocationNumber = 942, Name = "Location 942", ShortName = "LOC942"},
                            new {LegacyLocationId = 943, LocationNumber = 943, Name = "Location 943", ShortName = "LOC943"},
                            new {LegacyLocationId = 944, LocationNumber = 944, Name = "Location 944", ShortName = "LOC944"},
                            new {LegacyLocationId = 945, LocationNumber = 945, Name = "Location 945", ShortName = "LOC945"},
                            new {LegacyLocationId = 946, LocationNumber = 946, Name = "Location 946", ShortName = "LOC946"},
                            new {LegacyLocationId = 947, LocationNumber = 947, Name = "Location 947", ShortName = "LOC947"},
                            new {LegacyLocationId = 948, LocationNumber = 948, Name = "Location 948", ShortName = "LOC948"},
                            new {LegacyLocationId = 949, LocationNumber = 949, Name = "Location 949", ShortName = "LOC949"},
                            new {LegacyLocationId = 950, LocationNumber = 950, Name = "Location 950", ShortName = "LOC950"},
                            new {LegacyLocationId = 951, LocationNumber = 951, Name = "Location 951", ShortName = "LOC951"},
                            new {LegacyLocationId = 952, LocationNumber = 952, Name = "Location 952", ShortName = "LOC952"},
                            new {LegacyLocationId = 953, LocationNumber = 953, Name = "Location 953", ShortName = "LOC953"},
                            new {LegacyLocationId = 954, LocationNumber = 954, Name = "Location 954", ShortName = "LOC954"},
                            new {LegacyLocationId = 955, LocationNumber = 955, Name = "Location 955", ShortName = "LOC955"},
                            new {LegacyLocationId = 956, LocationNumber = 956, Name = "Location 956", ShortName = "LOC956"},
                            new {LegacyLocationId = 957, LocationNumber = 957, Name = "Location 957", ShortName = "LOC957"},
                            new {LegacyLocationId = 958, LocationNumber = 958, Name = "Location 958", ShortName = "LOC958"},
                            new {LegacyLocationId = 959, LocationNumber = 959, Name = "Location 959", ShortName = "LOC959"},
                            new {LegacyLocationId = 960, LocationNumber = 960, Name = "Location 960", ShortName = "LOC960"},
                            new {LegacyLocationId = 961, LocationNumber = 961, Name = "Location 961", ShortName = "LOC961"},
                            new {LegacyLocationId = 962, LocationNumber = 962, Name = "Location 962", ShortName = "LOC962"},
                            new {LegacyLocationId = 963, LocationNumber = 963, Name = "Location 963", ShortName = "LOC963"},
                            new {LegacyLocationId = 964, LocationNumber = 964, Name = "Location 964", ShortName = "LOC964"},
                            new {LegacyLocationId = 965, LocationNumber = 965, Name = "Location 965", ShortName = "LOC965"},
                            new {LegacyLocationId = 966, LocationNumber = 966, Name = "Location 966", ShortName = "LOC966"},
                            new {LegacyLocationId = 967, LocationNumber = 967, Name = "Location 967", ShortName = "LOC967"},
                            new {LegacyLocationId = 968, LocationNumber = 968, Name = "Location 968", ShortName = "LOC968"},
                            new {LegacyLocationId = 969, LocationNumber = 969, Name = "Location 969", ShortName = "LOC969"},
                            new {LegacyLocationId = 970, LocationNumber = 970, Name = "Location 970", ShortName = "LOC970"},
                            new {LegacyLocationId = 971, LocationNumber = 971, Name = "Location 971", ShortName = "LOC971"},
                            new {LegacyLocationId = 972, LocationNumber = 972, Name = "Location 972", ShortName = "LOC972"},
                            new {LegacyLocationId = 973, LocationNumber = 973, Name = "Location 973", ShortName = "LOC973"},
                            new {LegacyLocationId = 974, LocationNumber = 974, Name = "Location 974", ShortName = "LOC974"},
                            new {LegacyLocationId = 975, LocationNumber = 975, Name = "Location 975", ShortName = "LOC975"},
                            new {LegacyLocationId = 976, LocationNumber = 976, Name = "Location 976", ShortName = "LOC976"},
                            new {LegacyLocationId = 977, LocationNumber = 977, Name = "Location 977", ShortName = "LOC977"},
                            new {LegacyLocationId = 978, LocationNumber = 978, Name = "Location 978", ShortName = "LOC978"},
                            new {LegacyLocationId = 979, LocationNumber = 979, Name = "Location 979", ShortName = "LOC979"},
                            new {LegacyLocationId = 980, LocationNumber = 980, Name = "Location 980", ShortName = "LOC980"},
                            new {LegacyLocationId = 981, LocationNumber = 981, Name = "Location 981", ShortName = "LOC981"},
                            new {LegacyLocationId = 982, LocationNumber = 982, Name = "Location 982", ShortName = "LOC982"},
                            new {LegacyLocationId = 983, LocationNumber = 983, Name = "Location 983", ShortName = "LOC983"},
                            new {LegacyLocationId = 984, LocationNumber = 984, Name = "Location 984", ShortName = "LOC984"},
                            new {LegacyLocationId = 985, LocationNumber = 985, Name = "Location 985", ShortName = "LOC985"},
                            new {LegacyLocationId = 986, LocationNumber = 986, Name = "Location 986", ShortName = "LOC986"},
                            new {LegacyLocationId = 987, LocationNumber = 987, Name = "Location 987", ShortName = "LOC987"},
                            new {LegacyLocationId = 988, LocationNumber = 988, Name = "Location 988", ShortName = "LOC988"},
                            new {LegacyLocationId = 989, LocationNumber = 989, Name = "Location 989", ShortName = "LOC989"},
                            new {LegacyLocationId = 990, LocationNumber = 990, Name = "Location 990", ShortName = "LOC990"},
                            new {LegacyLocationId = 991, LocationNumber = 991, Name = "Location 991", ShortName = "LOC991"},
                            new {LegacyLocationId = 992, LocationNumber = 992, Name = "Location 992", ShortName = "LOC992"},
                            new {LegacyLocationId = 993, LocationNumber = 993, Name = "Location 993", ShortName = "LOC993"},
                            new {LegacyLocationId = 994, LocationNumber = 994, Name = "Location 994", ShortName = "LOC994"},
                            new {LegacyLocationId = 995, LocationNumber = 995, Name = "Location 995", ShortName = "LOC995"},
                            new {LegacyLocationId = 996, LocationNumber = 996, Name = "Location 996", ShortName = "LOC996"},
                            new {LegacyLocationId = 997, LocationNumber = 997, Name = "Location 997", ShortName = "LOC997"},
                            new {LegacyLocationId = 998, LocationNumber = 998, Name = "Location 998", ShortName = "LOC998"},
                            new {LegacyLocationId = 999, LocationNumber = 999, Name = "Location 999", ShortName = "LOC999"});
                    });

            modelBuilder.Entity ("Database.Model.Sample",
                b =>
                    {
                        b.Property<int> ("SampleId")
                            .ValueGeneratedOnAdd ();

                        b.Property<string> ("CertificationName");

                        b.Property<string> ("DataSource")
                            .IsRequired ();

                        b.Property<int> ("FlowFaultStatus");

                        b.Property<string> ("GroupName");

                        b.Property<int> ("InstrumentId");

                        b.Property<bool> ("IsAlarm");

                        b.Property<bool> ("IsWarning");

                        b.Property<int> ("LaserFaultStatus");

                        b.Property<string> ("LocationName");

                        b.Property<string> ("PresetName");

                        b.Property<string> ("RecipeName");

                        b.Property<int> ("SampleTimeSeconds");

                        b.Property<int> ("ServiceFaultStatus");

                        b.Property<string> ("Tag");

                        b.Property<DateTime> ("Timestamp");

                        b.Property<string> ("UserName");

                        b.HasKey ("SampleId");

                        b.HasIndex ("CertificationName");

                        b.HasIndex ("FlowFaultStatus");

                        b.HasIndex ("GroupName");

                        b.HasIndex ("LaserFaultStatus");

                        b.HasIndex ("LocationName");

                        b.HasIndex ("PresetName");

                        b.HasIndex ("RecipeName");

                        b.HasIndex ("SampleTimeSeconds");

                        b.HasIndex ("ServiceFaultStatus");

                        b.HasIndex ("Tag");

                        b.HasIndex ("Timestamp");

                        b.HasIndex ("UserName");

                        b.HasIndex ("InstrumentId", "Timestamp");

                        b.HasIndex ("InstrumentId", "Timestamp", "LocationName")
                            .IsUnique ();

                        b.ToTable ("Samples");
                    });

            modelBuilder.Entity ("Database.Model.SampleValue",
                b =>
                    {
                        b.Property<int> ("SampleValueId")
                            .ValueGeneratedOnAdd ();

                        b.Property<double?> ("Data");

                        b.Property<string> ("DataUnit");

                        b.Property<bool> ("IsAlarm");

                        b.Property<bool> ("IsValid");

                        b.Property<bool> ("IsWarning");

                        b.Property<string> ("Label");

                        b.Property<int> ("SampleId");

                        b.HasKey ("SampleValueId");

                        b.HasIndex ("Data");

                        b.HasIndex ("IsAlarm");

                        b.HasIndex ("IsValid");

                        b.HasIndex ("IsWarning");

                        b.HasIndex ("Label");

                        b.HasIndex ("SampleId", "Label");

                        b.HasIndex ("SampleId", "Label", "IsValid");

                        b.ToTable ("SampleValues");
                    });

            modelBuilder.Entity ("Database.Model.Setting",
                b =>
                    {
                        b.Property<int> ("SettingId")
                            .ValueGeneratedOnAdd ();

                        b.Property<string> ("SettingName")
                            .IsRequired ();

                        b.Property<string> ("Username");

                        b.Property<string> ("Value");

                        b.HasKey ("SettingId");

                        b.HasIndex ("Username");

                        b.HasIndex ("SettingName", "Username")
                            .IsUnique ();

                        b.ToTable ("Settings");
                    });

            modelBuilder.Entity ("Database.Model.User",
                b =>
                    {
                        b.Property<string> ("Username")
                            .ValueGeneratedOnAdd ()
                            .HasMaxLength (25);

                        b.Property<string> ("AccountType");

                        b.Property<DateTime> ("CreatedOn");

                        b.Property<string> ("Email");

                        b.Property<string> ("FirstName");

                        b.Property<string> ("HashedPassword");

                        b.Property<string> ("HashedPasswordSalt");

                        b.Property<DateTime> ("LastLogin");

                        b.Property<string> ("LastName");

                        b.Property<int> ("Level");

                        b.Property<string> ("Roles");

                        b.HasKey ("Username");

                        b.ToTable ("Users");
                    });

            modelBuilder.Entity ("Database.Model.AuditLog",
                b =>
                    {
                        b.HasOne ("Database.Model.Instrument", "Instrument")
                            .WithMany ("AuditLogs")
                            .HasForeignKey ("InstrumentId");
                    });

            modelBuilder.Entity ("Database.Model.Sample",
                b =>
                    {
                        b.HasOne ("Database.Model.Instrument", "Instrument")
                            .WithMany ("Samples")
                            .HasForeignKey ("InstrumentId")
                            .OnDelete (DeleteBehavior.Cascade);
                    });

            modelBuilder.Entity ("Database.Model.SampleValue",
                b =>
                    {
                        b.HasOne ("Database.Model.Sample", "Sample")
                            .WithMany ("SampleValues")
                            .HasForeignKey ("SampleId")
                            .OnDelete (DeleteBehavior.Cascade);
                    });

            modelBuilder.Entity ("Database.Model.Setting",
                b =>
                    {
                        b.HasOne ("Database.Model.User", "User")
                            .WithMany ()
                            .HasForeignKey ("Username");
                    });
        }
    }
}
