using System;
using System.Collections.Generic;
using System.Linq;

using SMAH1.Attributes;
using SMAH1;

using RALNORIA.Base.ModbusConnection;

using static System.Convert;

namespace RALNORIA.Base.Modbus.Online
{
  public class Measurement
  {
    /// <summary>
    /// Each member carries three description strings, read by index in FieldInfo. Index 0 is "group
    /// index, tab, group title, tab, item title". Index 1 is the register address. Index 2 is "dim,
    /// tab, show, tab, decimal place, tab, decimal place above 1000, tab, is kilo", where T or t
    /// means true. Every tab must stay even when a column is empty, or the split yields too few
    /// parts and the constructor throws. Member values must stay 0..n-1 in declaration order,
    /// because they index the infos array.
    /// </summary>
    public enum Field
    {
      /// <summary>
      /// Each value is a float in two registers, so addresses step by 2 from 40000, the start of
      /// the block read in the constructor.
      /// </summary>
      [Descriptions(
      /* Group Index \t Group Title \t Item Title  */
      "0	Phase Voltage	a",
      /* Address */
      "40000",
      /* dim \t show \t decimal place \t decimal place in greater than 1000 \t is value kilo */
      "V	T	1	1	F"
      )]
      PhaseVoltageA,

      [Descriptions(
      /* Group Index \t Group Title \t Item Title  */
      "0	Phase Voltage	b",
      /* Address */
      "40002",
      /* dim \t show \t decimal place \t decimal place in greater than 1000 \t is value kilo */
      "V	T	1	1	F"
      )]
      PhaseVoltageB,

      [Descriptions(
      /* Group Index \t Group Title \t Item Title  */
      "0	Phase Voltage	c",
      /* Address */
      "40004",
      /* dim \t show \t decimal place \t decimal place in greater than 1000 \t is value kilo */
      "V	T	1	1	F"
      )]
      PhaseVoltageC,

      /// <summary>
      /// The trailing tab gives an empty item title. FullTitle then shows only the group title.
      /// </summary>
      [Descriptions(
      /* Group Index \t Group Title \t Item Title  */
      "12	Voltage Unbalance	",
      /* Address */
      "40006",
      /* dim \t show \t decimal place \t decimal place in greater than 1000 \t is value kilo */
      "%	T	1	1	F"
      )]
      VoltageUnbalance,

      [Descriptions(
      /* Group Index \t Group Title \t Item Title  */
      "19	Phase Voltage Average	",
      /* Address */
      "40008",
      /* dim \t show \t decimal place \t decimal place in greater than 1000 \t is value kilo */
      "V	F	1	1	F"
      )]
      PhaseVoltageAverage,

      [Descriptions(
      /* Group Index \t Group Title \t Item Title  */
      "1	Line Voltage	ab",
      /* Address */
      "40010",
      /* dim \t show \t decimal place \t decimal place in greater than 1000 \t is value kilo */
      "V	T	1	1	F"
      )]
      LineVoltageAB,

      [Descriptions(
      /* Group Index \t Group Title \t Item Title  */
      "1	Line Voltage	bc",
      /* Address */
      "40012",
      /* dim \t show \t decimal place \t decimal place in greater than 1000 \t is value kilo */
      "V	T	1	1	F"
      )]
      LineVoltageBC,

      [Descriptions(
      /* Group Index \t Group Title \t Item Title  */
      "1	Line Voltage	ca",
      /* Address */
      "40014",
      /* dim \t show \t decimal place \t decimal place in greater than 1000 \t is value kilo */
      "V	T	1	1	F"
      )]
      LineVoltageCA,

      [Descriptions(
      /* Group Index \t Group Title \t Item Title  */
      "20	Line Voltage Average	",
      /* Address */
      "40016",
      /* dim \t show \t decimal place \t decimal place in greater than 1000 \t is value kilo */
      "V	F	1	1	F"
      )]
      LineVoltageAverage,

      [Descriptions(
      /* Group Index \t Group Title \t Item Title  */
      "2	Current	a",
      /* Address */
      "40018",
      /* dim \t show \t decimal place \t decimal place in greater than 1000 \t is value kilo */
      "A	T	1	1	F"
      )]
      CurrentA,

      [Descriptions(
      /* Group Index \t Group Title \t Item Title  */
      "2	Current	b",
      /* Address */
      "40020",
      /* dim \t show \t decimal place \t decimal place in greater than 1000 \t is value kilo */
      "A	T	1	1	F"
      )]
      CurrentB,

      [Descriptions(
      /* Group Index \t Group Title \t Item Title  */
      "2	Current	c",
      /* Address */
      "40022",
      /* dim \t show \t decimal place \t decimal place in greater than 1000 \t is value kilo */
      "A	T	1	1	F"
      )]
      CurrentC,

      [Descriptions(
      /* Group Index \t Group Title \t Item Title  */
      "13	Current Unbalance	",
      /* Address */
      "40024",
      /* dim \t show \t decimal place \t decimal place in greater than 1000 \t is value kilo */
      "%	T	1	1	F"
      )]
      CurrentUnbalance,

      [Descriptions(
      /* Group Index \t Group Title \t Item Title  */
      "2	Current	N",
      /* Address */
      "40026",
      /* dim \t show \t decimal place \t decimal place in greater than 1000 \t is value kilo */
      "A	T	1	1	F"
      )]
      CurrentN,

      [Descriptions(
      /* Group Index \t Group Title \t Item Title  */
      "21	Current Average	",
      /* Address */
      "40028",
      /* dim \t show \t decimal place \t decimal place in greater than 1000 \t is value kilo */
      "A	F	1	1	F"
      )]
      CurrentAverage,

      /// <summary>
      /// The leading tab leaves Dim empty: this value has no unit.
      /// </summary>
      [Descriptions(
      /* Group Index \t Group Title \t Item Title  */
      "3	Power Factor	a",
      /* Address */
      "40030",
      /* dim \t show \t decimal place \t decimal place in greater than 1000 \t is value kilo */
      "	T	3	3	F"
      )]
      PowerFactorA,

      [Descriptions(
      /* Group Index \t Group Title \t Item Title  */
      "3	Power Factor	b",
      /* Address */
      "40032",
      /* dim \t show \t decimal place \t decimal place in greater than 1000 \t is value kilo */
      "	T	3	3	F"
      )]
      PowerFactorB,

      [Descriptions(
      /* Group Index \t Group Title \t Item Title  */
      "3	Power Factor	c",
      /* Address */
      "40034",
      /* dim \t show \t decimal place \t decimal place in greater than 1000 \t is value kilo */
      "	T	3	3	F"
      )]
      PowerFactorC,

      [Descriptions(
      /* Group Index \t Group Title \t Item Title  */
      "4	Active Power	a",
      /* Address */
      "40036",
      /* dim \t show \t decimal place \t decimal place in greater than 1000 \t is value kilo */
      "W	T	1	1	T"
      )]
      ActivePowerA,

      [Descriptions(
      /* Group Index \t Group Title \t Item Title  */
      "4	Active Power	b",
      /* Address */
      "40038",
      /* dim \t show \t decimal place \t decimal place in greater than 1000 \t is value kilo */
      "W	T	1	1	T"
      )]
      ActivePowerB,

      [Descriptions(
      /* Group Index \t Group Title \t Item Title  */
      "4	Active Power	c",
      /* Address */
      "40040",
      /* dim \t show \t decimal place \t decimal place in greater than 1000 \t is value kilo */
      "W	T	1	1	T"
      )]
      ActivePowerC,

      [Descriptions(
      /* Group Index \t Group Title \t Item Title  */
      "4	Active Power	T",
      /* Address */
      "40042",
      /* dim \t show \t decimal place \t decimal place in greater than 1000 \t is value kilo */
      "W	T	1	1	T"
      )]
      ActivePowerT,

      [Descriptions(
      /* Group Index \t Group Title \t Item Title  */
      "4	Active Power	I",
      /* Address */
      "40044",
      /* dim \t show \t decimal place \t decimal place in greater than 1000 \t is value kilo */
      "W	F	1	1	T"
      )]
      ActivePowerI,

      [Descriptions(
      /* Group Index \t Group Title \t Item Title  */
      "4	Active Power	E",
      /* Address */
      "40046",
      /* dim \t show \t decimal place \t decimal place in greater than 1000 \t is value kilo */
      "W	F	1	1	T"
      )]
      ActivePowerE,

      [Descriptions(
      /* Group Index \t Group Title \t Item Title  */
      "5	Reactive Power	a",
      /* Address */
      "40048",
      /* dim \t show \t decimal place \t decimal place in greater than 1000 \t is value kilo */
      "Var	T	1	1	T"
      )]
      ReactivePowerA,

      [Descriptions(
      /* Group Index \t Group Title \t Item Title  */
      "5	Reactive Power	b",
      /* Address */
      "40050",
      /* dim \t show \t decimal place \t decimal place in greater than 1000 \t is value kilo */
      "Var	T	1	1	T"
      )]
      ReactivePowerB,

      [Descriptions(
      /* Group Index \t Group Title \t Item Title  */
      "5	Reactive Power	c",
      /* Address */
      "40052",
      /* dim \t show \t decimal place \t decimal place in greater than 1000 \t is value kilo */
      "Var	T	1	1	T"
      )]
      ReactivePowerC,

      [Descriptions(
      /* Group Index \t Group Title \t Item Title  */
      "5	Reactive Power	T",
      /* Address */
      "40054",
      /* dim \t show \t decimal place \t decimal place in greater than 1000 \t is value kilo */
      "Var	T	1	1	T"
      )]
      ReactivePowerT,

      [Descriptions(
      /* Group Index \t Group Title \t Item Title  */
      "5	Reactive Power	I",
      /* Address */
      "40056",
      /* dim \t show \t decimal place \t decimal place in greater than 1000 \t is value kilo */
      "Var	F	1	1	T"
      )]
      ReactivePowerI,

      [Descriptions(
      /* Group Index \t Group Title \t Item Title  */
      "5	Reactive Power	E",
      /* Address */
      "40058",
      /* dim \t show \t decimal place \t decimal place in greater than 1000 \t is value kilo */
      "Var	F	1	1	T"
      )]
      ReactivePowerE,

      [Descriptions(
      /* Group Index \t Group Title \t Item Title  */
      "6	Apparent Power	a",
      /* Address */
      "40060",
      /* dim \t show \t decimal place \t decimal place in greater than 1000 \t is value kilo */
      "VA	T	1	1	T"
      )]
      ApparentPowerA,

      [Descriptions(
      /* Group Index \t Group Title \t Item Title  */
      "6	Apparent Power	b",
      /* Address */
      "40062",
      /* dim \t show \t decimal place \t decimal place in greater than 1000 \t is value kilo */
      "VA	T	1	1	T"
      )]
      ApparentPowerB,

      [Descriptions(
      /* Group Index \t Group Title \t Item Title  */
      "6	Apparent Power	c",
      /* Address */
      "40064",
      /* dim \t show \t decimal place \t decimal place in greater than 1000 \t is value kilo */
      "VA	T	1	1	T"
      )]
      ApparentPowerC,

      [Descriptions(
      /* Group Index \t Group Title \t Item Title  */
      "6	Apparent Power	T",
      /* Address */
      "40066",
      /* dim \t show \t decimal place \t decimal place in greater than 1000 \t is value kilo */
      "VA	T	1	1	T"
      )]
      ApparentPowerT,

      [Descriptions(
      /* Group Index \t Group Title \t Item Title  */
      "18	Frequency	",
      /* Address */
      "40068",
      /* dim \t show \t decimal place \t decimal place in greater than 1000 \t is value kilo */
      "Hz	T	2	2	F"
      )]
      Frequency,

      [Descriptions(
      /* Group Index \t Group Title \t Item Title  */
      "17	Temperature	",
      /* Address */
      "40070",
      /* dim \t show \t decimal place \t decimal place in greater than 1000 \t is value kilo */
      "°C	T	0	0	F"
      )]
      Temperature,

      [Descriptions(
      /* Group Index \t Group Title \t Item Title  */
      "7	Phase Voltage THD	a",
      /* Address */
      "40072",
      /* dim \t show \t decimal place \t decimal place in greater than 1000 \t is value kilo */
      "%	T	1	1	F"
      )]
      PhaseVoltageThdA,

      [Descriptions(
      /* Group Index \t Group Title \t Item Title  */
      "7	Phase Voltage THD	b",
      /* Address */
      "40074",
      /* dim \t show \t decimal place \t decimal place in greater than 1000 \t is value kilo */
      "%	T	1	1	F"
      )]
      PhaseVoltageThdB,

      [Descriptions(
      /* Group Index \t Group Title \t Item Title  */
      "7	Phase Voltage THD	c",
      /* Address */
      "40076",
      /* dim \t show \t decimal place \t decimal place in greater than 1000 \t is value kilo */
      "%	T	1	1	F"
      )]
      PhaseVoltageThdC,

      [Descriptions(
      /* Group Index \t Group Title \t Item Title  */
      "8	Line Voltage THD	a",
      /* Address */
      "40078",
      /* dim \t show \t decimal place \t decimal place in greater than 1000 \t is value kilo */
      "%	T	1	1	F"
      )]
      LineVoltageThdA,

      [Descriptions(
      /* Group Index \t Group Title \t Item Title  */
      "8	Line Voltage THD	b",
      /* Address */
      "40080",
      /* dim \t show \t decimal place \t decimal place in greater than 1000 \t is value kilo */
      "%	T	1	1	F"
      )]
      LineVoltageThdB,

      [Descriptions(
      /* Group Index \t Group Title \t Item Title  */
      "8	Line Voltage THD	c",
      /* Address */
      "40082",
      /* dim \t show \t decimal place \t decimal place in greater than 1000 \t is value kilo */
      "%	T	1	1	F"
      )]
      LineVoltageThdC,

      [Descriptions(
      /* Group Index \t Group Title \t Item Title  */
      "9	Current THD	a",
      /* Address */
      "40084",
      /* dim \t show \t decimal place \t decimal place in greater than 1000 \t is value kilo */
      "%	T	1	1	F"
      )]
      CurrentThdA,

      [Descriptions(
      /* Group Index \t Group Title \t Item Title  */
      "9	Current THD	b",
      /* Address */
      "40086",
      /* dim \t show \t decimal place \t decimal place in greater than 1000 \t is value kilo */
      "%	T	1	1	F"
      )]
      CurrentThdB,

      [Descriptions(
      /* Group Index \t Group Title \t Item Title  */
      "9	Current THD	c",
      /* Address */
      "40088",
      /* dim \t show \t decimal place \t decimal place in greater than 1000 \t is value kilo */
      "%	T	1	1	F"
      )]
      CurrentThdC,

      [Descriptions(
      /* Group Index \t Group Title \t Item Title  */
      "10	Current TDD	a",
      /* Address */
      "40090",
      /* dim \t show \t decimal place \t decimal place in greater than 1000 \t is value kilo */
      "%	T	1	1	F"
      )]
      CurrentTddA,

      [Descriptions(
      /* Group Index \t Group Title \t Item Title  */
      "10	Current TDD	b",
      /* Address */
      "40092",
      /* dim \t show \t decimal place \t decimal place in greater than 1000 \t is value kilo */
      "%	T	1	1	F"
      )]
      CurrentTddB,

      [Descriptions(
      /* Group Index \t Group Title \t Item Title  */
      "10	Current TDD	c",
      /* Address */
      "40094",
      /* dim \t show \t decimal place \t decimal place in greater than 1000 \t is value kilo */
      "%	T	1	1	F"
      )]
      CurrentTddC,

      [Descriptions(
      /* Group Index \t Group Title \t Item Title  */
      "11	dPF	a",
      /* Address */
      "40096",
      /* dim \t show \t decimal place \t decimal place in greater than 1000 \t is value kilo */
      "	T	3	3	F"
      )]
      DpfA,

      [Descriptions(
      /* Group Index \t Group Title \t Item Title  */
      "11	dPF	b",
      /* Address */
      "40098",
      /* dim \t show \t decimal place \t decimal place in greater than 1000 \t is value kilo */
      "	T	3	3	F"
      )]
      DpfB,

      [Descriptions(
      /* Group Index \t Group Title \t Item Title  */
      "11	dPF	c",
      /* Address */
      "40100",
      /* dim \t show \t decimal place \t decimal place in greater than 1000 \t is value kilo */
      "	T	3	3	F"
      )]
      DpfC,

      [Descriptions(
      /* Group Index \t Group Title \t Item Title  */
      "14	K Factor	a",
      /* Address */
      "40102",
      /* dim \t show \t decimal place \t decimal place in greater than 1000 \t is value kilo */
      "	T	1	1	F"
      )]
      KFactorA,

      [Descriptions(
      /* Group Index \t Group Title \t Item Title  */
      "14	K Factor	b",
      /* Address */
      "40104",
      /* dim \t show \t decimal place \t decimal place in greater than 1000 \t is value kilo */
      "	T	1	1	F"
      )]
      KFactorB,

      [Descriptions(
      /* Group Index \t Group Title \t Item Title  */
      "14	K Factor	c",
      /* Address */
      "40106",
      /* dim \t show \t decimal place \t decimal place in greater than 1000 \t is value kilo */
      "	T	1	1	F"
      )]
      KFactorC,


      [Descriptions(
      /* Group Index \t Group Title \t Item Title  */
      "15	Voltage Crest Factor	a",
      /* Address */
      "40108",
      /* dim \t show \t decimal place \t decimal place in greater than 1000 \t is value kilo */
      "	T	1	1	F"
      )]
      VoltageCrestFactorA,

      [Descriptions(
      /* Group Index \t Group Title \t Item Title  */
      "15	Voltage Crest Factor	b",
      /* Address */
      "40110",
      /* dim \t show \t decimal place \t decimal place in greater than 1000 \t is value kilo */
      "	T	1	1	F"
      )]
      VoltageCrestFactorB,

      [Descriptions(
      /* Group Index \t Group Title \t Item Title  */
      "15	Voltage Crest Factor	c",
      /* Address */
      "40112",
      /* dim \t show \t decimal place \t decimal place in greater than 1000 \t is value kilo */
      "	T	1	1	F"
      )]
      VoltageCrestFactorC,

      [Descriptions(
      /* Group Index \t Group Title \t Item Title  */
      "16	Current Crest Factor	a",
      /* Address */
      "40114",
      /* dim \t show \t decimal place \t decimal place in greater than 1000 \t is value kilo */
      "	T	1	1	F"
      )]
      CurrentCrestFactorA,

      [Descriptions(
      /* Group Index \t Group Title \t Item Title  */
      "16	Current Crest Factor	b",
      /* Address */
      "40116",
      /* dim \t show \t decimal place \t decimal place in greater than 1000 \t is value kilo */
      "	T	1	1	F"
      )]
      CurrentCrestFactorB,

      /// <summary>
      /// The last float sits at 40118 and 40119, so the block ends at 120 registers. That fits
      /// inside the 125 read in the constructor. New fields past that point need a larger read.
      /// </summary>
      [Descriptions(
      /* Group Index \t Group Title \t Item Title  */
      "16	Current Crest Factor	c",
      /* Address */
      "40118",
      /* dim \t show \t decimal place \t decimal place in greater than 1000 \t is value kilo */
      "	T	1	1	F"
      )]
      CurrentCrestFactorC
    }


    /// <summary>
    /// Built once on first use. Every call still takes the lock.
    /// </summary>
    private static FieldInfo[] infos = null;
    private static Object lockObject = new object();
    public static FieldInfo FieldInfoOf(Field fld)
    {
      CreateFieldInfo();
      // The enum value is used directly as the array index.
      return infos[(int)fld];
    }

    private static void CreateFieldInfo()
    {
      lock (lockObject)
      {
        if (infos == null)
        {
          var fs = EnumInfoBase<Field>.GetFields();
          var count = fs.Count;
          infos = new FieldInfo[count];
          for (int i = 0; i < count; i++)
          {
            infos[i] = new FieldInfo((Field)i);
          }
        }
      }
    }

    /// <summary>
    /// Parsed display metadata for one field. Malformed description strings throw from int.Parse or
    /// uint.Parse, or from an index past the split parts.
    /// </summary>
    public class FieldInfo
    {
      public FieldInfo(Field fld)
      {
        this.Field = fld;
        string[] ss;

        ss = EnumInfoBase<Field>.GetFieldDescription(fld, 0).Split('\t');
        this.GroupIndex = int.Parse(ss[0]);
        this.GroupTitle = ss[1];
        this.ItemTitle = ss[2];

        this.Address = uint.Parse(EnumInfoBase<Field>.GetFieldDescription(fld, 1));

        ss = EnumInfoBase<Field>.GetFieldDescription(fld, 2).Split('\t');
        this.Dim = ss[0];
        // A case-insensitive match with "t" means true. Any other text means false.
        this.Show = string.Compare(ss[1], "t", true) == 0;
        this.DecimalPlace = int.Parse(ss[2]);
        this.DecimalPlaceInGreaterThan1000 = int.Parse(ss[3]);
        this.IsValueKilo = (string.Compare(ss[4], "t", true) == 0);
      }

      public Field Field { get; protected set; }
      public string ItemTitle { get; protected set; }
      public string GroupTitle { get; protected set; }
      public int GroupIndex { get; protected set; }
      public uint Address { get; protected set; }
      public string Dim { get; protected set; }
      public bool Show { get; protected set; }
      public int DecimalPlace { get; protected set; }
      public int DecimalPlaceInGreaterThan1000 { get; protected set; }
      public bool IsValueKilo { get; protected set; }

      /// <summary>
      /// For example, "Phase Voltage: a". An empty group title gives only the item title.
      /// </summary>
      public string FullTitle
      {
        get
        {
          if (!string.IsNullOrEmpty(GroupTitle))
            return GroupTitle + ": " + ItemTitle;
          else
            return ItemTitle;
        }
      }

      private static string[] dims = new string[] { "", "K", "M", "G" };
      /// <summary>
      /// Formats the values of one group with a shared unit prefix. The values in vals are divided
      /// in place, so the caller's list changes, and a read-only list throws. An empty list throws
      /// ArgumentNullException, like a null one. Example: kilo power values 1500000 and 2000 with
      /// dim W. Scaling starts at K, the minimum 2000 is above 1000, so both are divided to 1500
      /// and 2 and the prefix becomes M. The result is "MW" with "1500.0" and "2.0" at one decimal
      /// place.
      /// </summary>
      public static (string dim, string[] vs) ProcessForShow(IList<FieldInfo> flds, IList<float> vals)
      {
        if (flds == null || flds.Count == 0)
          throw new ArgumentNullException("flds");
        if (vals == null || vals.Count == 0)
          throw new ArgumentNullException("vals");
        if (flds.Count != vals.Count)
          throw new ArgumentException("'flds' not equal 'vals'");

        // Every field is compared with the first, since the unit and decimals below come only from
        // flds[0].
        for (int i = 1; i < flds.Count; i++)
        {
          if (flds[0].GroupIndex != flds[i].GroupIndex)
            throw new ArgumentException($"GroupIndexes are not same int '{flds[0].FullTitle}, {flds[i].FullTitle}'");
        }

        var fi_1 = flds[0];

        // Kilo values start one prefix step up, before any division.
        int mul_k = fi_1.IsValueKilo ? 1 : 0;
        // Only the minimum decides, so 500 and 5000 stay unscaled. dims covers only mul_k 0 to 3.
        // A NaN minimum compares false and stops the loop.
        while (vals.Min() > 1000)
        {
          for (int i = 0; i < flds.Count; i++)
            vals[i] = vals[i] / 1000;
          mul_k++;
        }

        // Any prefix step, including the kilo start, switches to the "greater than 1000" decimal
        // count.
        int dp = mul_k > 0 ? fi_1.DecimalPlaceInGreaterThan1000 : fi_1.DecimalPlace;
        var dim = $"{dims[mul_k]}{fi_1.Dim}";

        var vs = new List<string>();
        foreach (var v in vals)
          vs.Add(v.ToString("F" + dp.ToString()));
        return (dim, vs.ToArray());
      }
    }


    public Measurement(byte netNumber)
    {
      // One read of 125 registers starting at 40000 covers every field in the enum.
      cmd = new CommandReadFunction4(netNumber, 40000, 125);

    }
    public bool Read(DeviceConnection dc)
    {
      var (result, data) = cmd.Execute(dc);
      if (result.Type == ResultType.Ok)
      {
        this.data = data;
        // A new dictionary on each read keeps no values from an earlier read.
        this.dic = new Dictionary<Field, float>();

        var flds = EnumInfoBase<Field>.GetFields();
        foreach (Field f in flds)
        {
          var fi = Measurement.FieldInfoOf(f);
          // The byte offset is twice the register offset. For example, address 40002 is register 2
          // and starts at byte 4.
          this.dic.Add(f, BigEndian.ToFloat32(this.data, ((int)fi.Address - 40000) * 2));
        }

        return true;
      }
      else
      {
        // After a failure, data is null, so the indexer returns 0 for every field.
        this.data = null;
        this.dic = new Dictionary<Field, float>();
        return false;
      }
    }


    private CommandReadFunction4 cmd;
    private byte[] data;
    private Dictionary<Field, float> dic;

    /// <summary>
    /// Before the first read, dic is null. The data null check returns 0 before dic is touched.
    /// </summary>
    public float this[Field fld]
    {
      get
      {
        if (this.data == null)
          return 0;
        else
          return this.dic[fld];
      }
    }
  }
}
