/*
 * Keeps the buzzer on/off flag in the single register at address 1047. Read decodes it from
 * register bytes, while Write and WriteArray encode it as 1 or 0, in a function-6 command and in a
 * register image.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RALNORIA.Base.Modbus.Config
{
  public class Buzzer : ConfigChild
  {
    const int ADDRESS = 1047;

    public Buzzer()
    {
    }

    public bool Enable { get; set; }


    internal override void Read(int baseAddress, byte[] data)
    {
      int index = ADDRESS - baseAddress;
      index *= 2;

      // Any nonzero low byte counts as enabled, and the high byte is not checked.
      this.Enable = data[index + 1] != 0;
      index += 2;
    }

    internal override CommandWriteFunction6[] Write(byte netNumber)
    {
      var cmds = new List<CommandWriteFunction6>();
      UInt16 addr = ADDRESS;

      cmds.Add(new CommandWriteFunction6
        (netNumber, addr, this.Enable ? (UInt16)1 : (UInt16)0));
      addr++;

      return cmds.ToArray();
    }

    internal override void WriteArray(int baseAddress, UInt16[] array)
    {
      int index = ADDRESS - baseAddress;

      array[index] = this.Enable ? (UInt16)1 : (UInt16)0;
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
      // Compares exact runtime types, so an instance of a subclass never equals a Buzzer.
      if (cc.GetType() != typeof(Buzzer)) return false;
      var cc1 = cc as Buzzer;
      if (this.Enable != cc1.Enable) return false;
      return true;
    }
  }
}
