/*
 * Outcome of a Modbus exchange: Ok with code 0, another non-error ResultType with code 100 and a
 * message, or a device exception reply of type Error that carries the device's own code. Each
 * constructor throws on the types it does not accept, so Error results can only come from the
 * byte-code constructor.
 */
using RALNORIA.Base.ModbusConnection;

namespace RALNORIA.Base.Modbus
{
    public struct Result
    {
        /// <summary>
        /// Built once and returned by UnknownError; since Result is a struct, each caller gets its
        /// own copy of this value.
        /// </summary>
        static Result unknownError = new Result(ResultType.UnknownError);

        public ResultType Type { get; internal set; }

        public byte ErrorCode { get; internal set; }

        public string ErrorMessage { get; internal set; }

        /// <summary>
        /// Accepts any type except Error; for types other than Ok the message is the enum's text
        /// from GetStringOfEnum.
        /// </summary>
        internal Result(ResultType type)
        {
            if (type == ResultType.Error) throw new System.Exception("Use other costructor");

            Type = type;

            if (type == ResultType.Ok)
            {
                ErrorCode = 0;
                ErrorMessage = string.Empty;

                return;
            }

            ErrorCode = 100;
            ErrorMessage = type.GetStringOfEnum();
        }

        /// <summary>
        /// Builds a result for types other than Ok and Error, using a message from the caller
        /// instead of the enum's text.
        /// </summary>
        internal Result(ResultType type, string errorMessage)
        {
            if (type == ResultType.Error) throw new System.Exception("Use other costructor");
            if (type == ResultType.Ok) throw new System.Exception("Use other costructor");

            Type = type;

            ErrorCode = 100;
            ErrorMessage = errorMessage;
        }


        /// <summary>
        /// Maps the device's exception code to a message for codes 1 to 6; any other code keeps an
        /// empty message but still counts as Error.
        /// </summary>
        internal Result(byte errorCode)
        {
            Type = ResultType.Error;
            ErrorCode = errorCode;
            ErrorMessage = string.Empty;

            switch (errorCode)
            {
                case 1:
                    {
                        ErrorMessage = "The function code is not an allowable.";
                        break;
                    }
                case 2:
                    {
                        ErrorMessage = "The data address is not an allowable.";
                        break;
                    }
                case 3:
                    {
                        ErrorMessage = "A value is not an allowable.";
                        break;
                    }
                case 4:
                    {
                        ErrorMessage = "An unrecoverable error occurred.";
                        break;
                    }
                case 5:
                    {
                        ErrorMessage = "Device accepted and is processing it, but a long duration of time will be required.";
                        break;
                    }
                case 6:
                    {
                        ErrorMessage = "Device is engaged in processing a long duration program command.";
                        break;
                    }
            }
        }

        public static Result UnknownError
        {
            get
            {
                return unknownError;
            }
        }

        /// <summary>
        /// Error results show their code, for example "Error : Code 2"; other types print the type
        /// name only.
        /// </summary>
        public override string ToString()
        {
            if (Type == ResultType.Error) return string.Format("{0} : Code {1}", Type, ErrorCode);
            return Type.ToString();
        }

    }
}
