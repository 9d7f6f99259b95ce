/*
 * Exercises the codec against the codec file copied beside the test assembly: loading versions,
 * parsing buffers into a DLParsingParaCat, writing them back, and returning to defaults. Tests
 * build their objects through NewParaCat, which mirrors a caller. It looks up the version, sizes
 * Memory from the default buffer, sets the enable parameter, and then calls SetDefault. Write
 * asserts that encoding succeeds, so a failed encode fails the test before its buffer is compared.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NGDLParsingCodec;
using NGSolutionGlobals;
using Xunit;

namespace DLParsingCodecTests
{
    // One class, so that no two tests run Init at the same time.
    public class DLParsingCodecTests
    {
        /// <summary>
        /// Default buffers used with versions 1.3 and 1.9, plus a custom 1.9 buffer; each has 16
        /// tokens, so Memory is 16 when an object is built from one of them.
        /// </summary>
        private const string Demo13 = "0x10 0x12 0xF0 0x40 0x00 0x00 0x00 0x00 0x00 0x00 0x00 0x00 0x00 0x00 0x00 0x00";
        private const string Demo19 = "0xD1 0xDA 0x01 0x13 0xF0 0x30 0x40 0x00 0x00 0x00 0x00 0x00 0x00 0x00 0x00 0x00";
        private const string Custom19 = "0xB1 0xD2 0xDA 0x02 0x12 0xF1 0xE1 0x01 0x00 0x00 0x00 0x00 0x00 0x00 0x00 0x00";
        private const string Zero16 = "0x00 0x00 0x00 0x00 0x00 0x00 0x00 0x00 0x00 0x00 0x00 0x00 0x00 0x00 0x00 0x00";

        private static DLParsingGlobalData Lookup(string version)
        {
            // Every lookup calls Init first, so each test has the codec loaded whatever order the
            // tests run in.
            DLParsingCodec.Init(Path.Combine(AppContext.BaseDirectory, "DLParsingCodec.xml"));
            return DLParsingCodec.GetDLParsingGlobalData(version);
        }

        // As a caller does: a device of the version, its buffer size, enable parameter and default.
        private static DLParsingParaCat NewParaCat(string version, string defaultBuffer, string enabled = "1")
        {
            DLParsingParaCat paraCat = new DLParsingParaCat();
            paraCat.GlobalData = Lookup(version);
            // Split(' ') keeps empty entries, so the buffers here must be single-spaced for Memory
            // to equal the token count.
            paraCat.Memory = defaultBuffer.Split(' ').Length;
            paraCat.EnableDisableParameter = new Parameter();
            paraCat.EnableDisableParameter.CurrentValue = new ParameterValue();
            paraCat.EnableDisableParameter.CurrentValue.Value = enabled;
            // SetDefault both stores the buffer and parses it, filling Rules[0] and the settings
            // before the object is returned.
            DLParsingCodec.SetDefault(paraCat, defaultBuffer);
            return paraCat;
        }

        private static string Names(List<DLParsingField> fields)
        {
            return string.Join(",", fields.Select(f => f.Name));
        }

        private static string Write(DLParsingParaCat paraCat)
        {
            string buffer;
            Assert.True(DLParsingCodec.DLPDomToDLPBuffer(paraCat, out buffer));
            return buffer;
        }

        [Fact]
        public void Init_LoadsTheVersionDictionaries_AndLooksUpAnExactVersion()
        {
            DLParsingGlobalData data = Lookup("1.8");

            Assert.Equal("1.8", data.Version);
            // Map keys are hex codes without "0x" or spaces: a one-byte data code, a three-byte
            // setting code, and a two-byte code that sits in DataMap.
            Assert.Equal("Middle Name", data.DataMap["11"].Name);
            Assert.Equal("MM/DD/YYYY", data.SettingMap["D1DA01"].Name);
            Assert.Equal("-", data.DataMap["DA02"].Name);
            Assert.True(data.SupportDateFormats && data.SupportGenderOptions && data.SupportDateSeperators);
        }

        [Fact]
        public void DLPBufferToDLPDom_ReadsTheSettingsAndOutputFields()
        {
            DLParsingParaCat paraCat = NewParaCat("1.9", Demo19);

            Assert.True(DLParsingCodec.DLPBufferToDLPDom(ref paraCat, Custom19));

            Assert.Equal("1/2", paraCat.GenderOption.Name);
            Assert.Equal("DDMMYYYY", paraCat.DateFormat.Name);
            Assert.Equal("-", paraCat.DateSeperator.Name);
            Assert.Equal("DD-MM-YYYY", paraCat.SimpleDateFormat.Name);
            Assert.False(paraCat.IsCustomDateFormat);
            Assert.Equal("Last Name,Comma,Height", Names(paraCat.Rules[0].OutputFields));
        }

        [Fact]
        public void DLPDomToDLPBuffer_WritesTheEditedSettings()
        {
            DLParsingParaCat paraCat = NewParaCat("1.9", Demo19);
            // Edits go straight onto the object. Fields are picked from the version's own lists by
            // index, since the codec compares fields by reference.
            paraCat.GenderOption = paraCat.GlobalData.GenderOptions[2];
            paraCat.SimpleDateFormat = paraCat.GlobalData.SimpleDateFormats[3];
            paraCat.Rules[0].OutputFields.RemoveAt(1);

            // Every edit shows up in the written buffer, which keeps the same 16-token length as
            // Demo19.
            Assert.Equal("0xB2 0xD3 0xDA 0x02 0x13 0x30 0x40 0x00 0x00 0x00 0x00 0x00 0x00 0x00 0x00 0x00", Write(paraCat));
        }

        [Fact]
        public void SetDefault_StoresTheDefaultAndParsesItAsFactoryDefaults()
        {
            DLParsingParaCat paraCat = NewParaCat("1.9", Custom19);

            // Custom19 is the default here, so its settings and fields become the factory values
            // instead of those of Demo19.
            Assert.Equal(Custom19, paraCat.DefaultBuffer);
            Assert.Equal("Factory Defaults", paraCat.Rules[0].RuleName);
            Assert.Equal("1/2", paraCat.GenderOption.Name);
            Assert.Equal("Last Name,Comma,Height", Names(paraCat.Rules[0].DefaultOutputFields));
        }

        [Fact]
        public void SetToDefault_ReturnsToTheStoredDefault()
        {
            DLParsingParaCat paraCat = NewParaCat("1.9", Demo19);
            DLParsingCodec.DLPBufferToDLPDom(ref paraCat, Custom19);

            // SetToDefault restores both the settings and the output fields from Demo19, and
            // writing afterwards reproduces Demo19 exactly.
            DLParsingCodec.SetToDefault(paraCat);

            Assert.Equal("M/F", paraCat.GenderOption.Name);
            Assert.Equal("MM/DD/YYYY", paraCat.SimpleDateFormat.Name);
            Assert.Equal("Full Name,Space,Date of Birth,Licence Number", Names(paraCat.Rules[0].OutputFields));
            Assert.Equal(Demo19, Write(paraCat));
        }

        [Fact]
        public void GetDLParsingGlobalData_FallsBackToTheLatestOnlyForAGreaterVersion()
        {
            // Apart from exact matches, only a version above every known one falls back to 1.9;
            // "1.10" counts as above it, while "1.0" gets null.
            Assert.Equal("1.9", Lookup("1.95").Version);
            Assert.Null(Lookup("1.0"));
            Assert.Equal("1.9", Lookup("1.10").Version);
        }

        [Fact]
        public void DLPBufferToDLPDom_ReadsWhatFollowsADateFormat()
        {
            DLParsingParaCat paraCat = NewParaCat("1.9", Demo19);

            // A separator that makes no simple format: custom.
            DLParsingCodec.DLPBufferToDLPDom(ref paraCat, "0xD1 0xDA 0x02 0x10 0x00 0x00");
            Assert.True(paraCat.IsCustomDateFormat);
            Assert.Null(paraCat.SimpleDateFormat);
            Assert.Equal("-", paraCat.DateSeperator.Name);
            // The trailing zeros add nothing to the output fields.
            Assert.Equal("First Name", Names(paraCat.Rules[0].OutputFields));

            // Bytes that are no separator: the first separator, and the bytes read again as codes.
            DLParsingCodec.DLPBufferToDLPDom(ref paraCat, "0xD3 0x10 0x12 0x00 0x00");
            Assert.Equal("YYYYMMDD", paraCat.DateFormat.Name);
            Assert.Equal("/", paraCat.DateSeperator.Name);
            Assert.Equal("First Name,Last Name", Names(paraCat.Rules[0].OutputFields));
        }

        [Fact]
        public void DLPBufferToDLPDom_SkipsUnknownCodes_StopsAtTheEnd_AndKeepsTheFirstOptionOfAbsentSettings()
        {
            DLParsingParaCat paraCat = NewParaCat("1.9", Custom19);

            // The expected results show an unknown code skipped and the code after the zeros
            // ignored. Settings missing from the buffer are reset to the first entry of their
            // lists rather than kept from Custom19.
            DLParsingCodec.DLPBufferToDLPDom(ref paraCat, "0xE1 0x09 0x10 0x00 0x00 0x12");

            Assert.Equal("First Name", Names(paraCat.Rules[0].OutputFields));
            Assert.Equal("M/F", paraCat.GenderOption.Name);
            Assert.Equal("MMDDYYYY", paraCat.DateFormat.Name);
            Assert.Equal("/", paraCat.DateSeperator.Name);
        }

        [Fact]
        public void DLPBufferToDLPDom_IsEnabledOnlyWhenTheEnableParameterIsOne()
        {
            // IsEnabled is set during the parse that SetDefault performs, and is true only when
            // the enable parameter is "1".
            Assert.True(NewParaCat("1.9", Demo19, "1").IsEnabled);
            Assert.False(NewParaCat("1.9", Demo19, "0").IsEnabled);
        }

        [Fact]
        public void DLPDomToDLPBuffer_LeavesOutDefaultSettings_WritesOthers_AndPadsToMemory()
        {
            DLParsingParaCat paraCat = NewParaCat("1.3", Demo13);
            // With Memory at 6, the written buffer is padded to six tokens, and RemoveRange(1, 3)
            // drops the second to fourth output fields.
            paraCat.Memory = 6;
            paraCat.Rules[0].OutputFields.RemoveRange(1, 3);

            // With every setting at its default, no setting code is written, and zeros pad the one
            // field code out to Memory.
            Assert.Equal("0x10 0x00 0x00 0x00 0x00 0x00", Write(paraCat));

            // Choosing the second date format makes that setting non-default, so its codes now
            // come before the field code and the padding shrinks to keep six tokens.
            paraCat.DateFormat = paraCat.GlobalData.DateFormats[1];
            Assert.Equal("0xD2 0xDA 0x01 0x10 0x00 0x00", Write(paraCat));
        }

        [Fact]
        public void ADeviceWithoutVersionSettings_ParsesTheDemoBuffer_AndGetsItsOwnBufferBack()
        {
            // As the test's name says, parsing an all-zero buffer gives the output fields of the
            // version's demo buffer. Writing still gives back the zeros rather than the demo
            // bytes.
            DLParsingParaCat paraCat = NewParaCat("1.9", Zero16);
            DLParsingCodec.DLPBufferToDLPDom(ref paraCat, Custom19);

            DLParsingCodec.DLPBufferToDLPDom(ref paraCat, Zero16);

            Assert.Equal("Full Name,Space,Date of Birth,Licence Number", Names(paraCat.Rules[0].OutputFields));
            Assert.Equal(Zero16, Write(paraCat));
        }
    }
}
