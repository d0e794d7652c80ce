// Stand-in for SlimDX DirectInput (the gamepad), which no registry serves.
// Its one pad is fed from a text file: when the environment variable SLIMDX_STUB_PAD names an
// existing file, one game controller is attached, and each Poll / GetCurrentState reads that file
// anew. Lines: "X 100", "Y -40", "Z ..", "RotationX ..", "RotationY ..", "RotationZ .." (axis values),
// "Button 7" (a pressed button), "Product <guid>" (else a generic product).
// No variable or no file: no pad. Calls on a lost pad fail with DirectInputException, as SlimDX
// does by default.
using System;
using System.Collections.Generic;
using System.IO;

namespace SlimDX
{
    public struct Result
    {
        public Result(bool isSuccess)
        {
            IsSuccess = isSuccess;
        }

        public bool IsSuccess { get; }

        public bool IsFailure => !IsSuccess;

        /// <summary>
        /// The result of the latest call.
        /// </summary>
        public static Result Last { get; internal set; } = new Result(true);
    }
}

namespace SlimDX.DirectInput
{
    public enum DeviceClass
    {
        GameControl = 4
    }

    [Flags]
    public enum DeviceEnumerationFlags
    {
        AttachedOnly = 1
    }

    [Flags]
    public enum ObjectDeviceType
    {
        AbsoluteAxis = 2,
        Axis = 3,
        PushButton = 4
    }

    public class DirectInputException : Exception
    {
        public DirectInputException(string message) : base(message)
        {
        }
    }

    public class DeviceInstance
    {
        public Guid InstanceGuid { get; internal set; }

        public Guid ProductGuid { get; internal set; }
    }

    public class DeviceObjectInstance
    {
        public ObjectDeviceType ObjectType { get; internal set; }
    }

    public class ObjectProperties
    {
        private readonly Joystick joystick;

        internal ObjectProperties(Joystick joystick)
        {
            this.joystick = joystick;
        }

        public void SetRange(int lowerRange, int upperRange)
        {
            joystick.Minimum = lowerRange;
            joystick.Maximum = upperRange;
        }
    }

    public class JoystickState
    {
        private readonly bool[] buttons = new bool[128];

        public int X { get; internal set; }
        public int Y { get; internal set; }
        public int Z { get; internal set; }
        public int RotationX { get; internal set; }
        public int RotationY { get; internal set; }
        public int RotationZ { get; internal set; }
        public int AccelerationX { get; internal set; }
        public int AccelerationY { get; internal set; }
        public int AccelerationZ { get; internal set; }
        public int AngularAccelerationX { get; internal set; }
        public int AngularAccelerationY { get; internal set; }
        public int AngularAccelerationZ { get; internal set; }
        public int AngularVelocityX { get; internal set; }
        public int AngularVelocityY { get; internal set; }
        public int AngularVelocityZ { get; internal set; }
        public int ForceX { get; internal set; }
        public int ForceY { get; internal set; }
        public int ForceZ { get; internal set; }
        public int TorqueX { get; internal set; }
        public int TorqueY { get; internal set; }
        public int TorqueZ { get; internal set; }
        public int VelocityX { get; internal set; }
        public int VelocityY { get; internal set; }
        public int VelocityZ { get; internal set; }

        public bool[] GetButtons()
        {
            return (bool[])buttons.Clone();
        }

        internal void Press(int button)
        {
            buttons[button] = true;
        }
    }

    public class DirectInput
    {
        internal static readonly Guid PadInstance = new Guid("6f1d2b61-d5a0-11cf-bfc7-444553540000");
        internal static readonly Guid GenericProduct = new Guid("00000000-0000-0000-0000-504944564944");

        internal static string PadFile => Environment.GetEnvironmentVariable("SLIMDX_STUB_PAD");

        internal static bool PadAttached => !string.IsNullOrEmpty(PadFile) && File.Exists(PadFile);

        public IList<DeviceInstance> GetDevices(DeviceClass deviceClass, DeviceEnumerationFlags enumerationFlags)
        {
            List<DeviceInstance> devices = new List<DeviceInstance>();
            if (PadAttached && deviceClass == DeviceClass.GameControl)
            {
                devices.Add(new DeviceInstance { InstanceGuid = PadInstance, ProductGuid = ReadPad(out _).ProductGuid });
            }
            Result.Last = new Result(true);
            return devices;
        }

        /// <summary>
        /// Reads the pad file: its product, and its state with the axes clamped to the given range.
        /// </summary>
        internal static DeviceInstance ReadPad(out JoystickState state, int minimum = int.MinValue, int maximum = int.MaxValue)
        {
            string[] lines;
            try
            {
                lines = PadAttached ? File.ReadAllLines(PadFile) : null;
            }
            catch (IOException)
            {
                lines = null;
            }
            if (lines == null)
            {
                Result.Last = new Result(false);
                throw new DirectInputException("The device is not attached.");
            }

            DeviceInstance device = new DeviceInstance { InstanceGuid = PadInstance, ProductGuid = GenericProduct };
            state = new JoystickState();
            foreach (string line in lines)
            {
                string[] parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length != 2)
                {
                    continue;
                }
                if (parts[0] == "Product")
                {
                    Guid.TryParse(parts[1], out Guid product);
                    device.ProductGuid = product;
                    continue;
                }
                if (!int.TryParse(parts[1], out int value))
                {
                    continue;
                }
                // Values are clamped to the set range, not scaled into it as DirectInput does;
                // buttons skip the clamp.
                int axis = Math.Max(minimum, Math.Min(maximum, value));
                switch (parts[0])
                {
                    case "X": state.X = axis; break;
                    case "Y": state.Y = axis; break;
                    case "Z": state.Z = axis; break;
                    case "RotationX": state.RotationX = axis; break;
                    case "RotationY": state.RotationY = axis; break;
                    case "RotationZ": state.RotationZ = axis; break;
                    case "Button":
                        if (value >= 0 && value < 128)
                        {
                            state.Press(value);
                        }
                        break;
                }
            }
            Result.Last = new Result(true);
            return device;
        }
    }

    public class Joystick
    {
        private bool acquired;

        public Joystick(DirectInput directInput, Guid instanceGuid)
        {
            if (instanceGuid != DirectInput.PadInstance || !DirectInput.PadAttached)
            {
                Result.Last = new Result(false);
                throw new DirectInputException("The device is not attached.");
            }
        }

        internal int Minimum { get; set; } = int.MinValue;

        internal int Maximum { get; set; } = int.MaxValue;

        public DeviceInstance Information => DirectInput.ReadPad(out _);

        public Result Acquire()
        {
            DirectInput.ReadPad(out _);
            acquired = true;
            return Result.Last;
        }

        public Result Unacquire()
        {
            acquired = false;
            Result.Last = new Result(true);
            return Result.Last;
        }

        public Result Poll()
        {
            if (!acquired)
            {
                Result.Last = new Result(false);
                throw new DirectInputException("The device is not acquired.");
            }
            DirectInput.ReadPad(out _);
            return Result.Last;
        }

        public JoystickState GetCurrentState()
        {
            // Unlike SlimDX, which fails on a pad that is not acquired, this reads the state
            // without Acquire.
            DirectInput.ReadPad(out JoystickState state, Minimum, Maximum);
            return state;
        }

        public IList<DeviceObjectInstance> GetObjects()
        {
            // Six axes (X, Y, Z and their rotations), then the 128 buttons.
            List<DeviceObjectInstance> objects = new List<DeviceObjectInstance>();
            for (int i = 0; i < 6 + 128; i++)
            {
                objects.Add(new DeviceObjectInstance { ObjectType = i < 6 ? ObjectDeviceType.AbsoluteAxis : ObjectDeviceType.PushButton });
            }
            Result.Last = new Result(true);
            return objects;
        }

        /// <summary>
        /// The id is ignored, so SetRange here covers every axis, where SlimDX sets the range of
        /// that one object only.
        /// </summary>
        public ObjectProperties GetObjectPropertiesById(int objectId)
        {
            return new ObjectProperties(this);
        }
    }
}
