/*
 * Maps the backlight mode to the single register at address 1046. Read decodes it from a block of
 * register bytes, Write builds one function-6 command holding it, and WriteArray stores it in a
 * register image, all located relative to the same constant.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.ComponentModel;

namespace RALNORIA.Base.Modbus.Config
{
  public class Backlight : ConfigChild
  {
    const int ADDRESS = 1046;


    public Backlight()
    {
    }

    public enum StateType : ushort
    {
      [Description("Disable")]
      Disable = 0,

      [Description("Enable")]
      Enable = 1,

      [Description("Auto")]
      Auto = 2,
    }

    public StateType State { get; set; }


    internal override void Read(int baseAddress, byte[] data)
    {
      // The byte offset is twice the register offset: base 1000 gives register 46, so bytes 92 and
      // 93.
      int index = ADDRESS - baseAddress;
      index *= 2;

      // Only the second (low) byte of the register is read; the high byte is ignored.
      this.State = (StateType)data[index + 1];
      index += 2;
    }

    internal override CommandWriteFunction6[] Write(byte netNumber)
    {
      var cmds = new List<CommandWriteFunction6>();
      UInt16 addr = ADDRESS;

      cmds.Add(new CommandWriteFunction6
        (netNumber, addr, (UInt16)State));
      addr++;

      return cmds.ToArray();
    }

    internal override void WriteArray(int baseAddress, UInt16[] array)
    {
      // No doubling here, because the array holds one entry per register.
      int index = ADDRESS - baseAddress;

      array[index] = (UInt16)this.State;
      index++;
    }


    internal override bool SendSaveConfig
    {
      get
      {
        return true;
      }
    }

    internal override bool LoadSaveInFile
    {
      get
      {
        return true;
      }
    }

    public override bool EqualWith(ConfigChild cc)
    {
      if (cc == null) return false;
      if (cc.GetType() != typeof(Backlight)) return false;
      var cc1 = cc as Backlight;
      if (this.State != cc1.State) return false;
      return true;
    }
  }
}
