/*
 * Stores inference settings keyed by EnumInferCoreConfigKey and checks each one against the target
 * device. The only handled key is CPU_ThreadNum, and it lives in a static volatile field. A value
 * set through any InferenceCore instance is therefore what every other instance reads back.
 * SetConfig accepts one key or a dictionary of them, and GetConfig returns the stored value as a
 * string.
 */
using System;
using System.Collections.Generic;

namespace AI.Common
{
    public class InferenceCore
    {
        public void SetConfig(Dictionary<EnumInferCoreConfigKey, string> config, EnumDeviceType device)
        {
            // Keys are applied one at a time through the single-key overload; if one of them
            // throws, the keys already applied stay set.
            foreach (EnumInferCoreConfigKey key in config.Keys)
            {
                this.SetConfig(key, config[key], device);
            }
        }
        public void SetConfig(EnumInferCoreConfigKey configKey, string configValue, EnumDeviceType device)
        {
            switch (configKey)
            {
                case EnumInferCoreConfigKey.CPU_ThreadNum:
                    {
                        if(device != EnumDeviceType.CPU)
                        {
                            throw new ArgumentOutOfRangeException("device", "Unexpected device type:" + device.ToString() +
                                "for configKey:" + configKey.ToString() + ".");
                        }
                        // Convert.ToInt32 throws FormatException for non-numeric text and turns
                        // null into 0, which the next check rejects; "0" or "-2" throws, while "4"
                        // stores 4.
                        int c = Convert.ToInt32(configValue);
                        if(c < 1)
                        {
                            throw new ArgumentOutOfRangeException("configValue", "Unexpected configValue:" + configValue +
                                "for configKey:" + configKey.ToString() + ".");
                        }
                        InferenceCore._CPU_ThreadNum = c;
                        break;
                    }
                default:
                    {
                        // Unhandled keys are ignored here, whereas GetConfig throws for them.
                        break;
                    }
            }
        }
        public string GetConfig(EnumInferCoreConfigKey configKey, EnumDeviceType device)
        {
            switch (configKey)
            {
                case EnumInferCoreConfigKey.CPU_ThreadNum:
                    {
                        if (device != EnumDeviceType.CPU)
                        {
                            throw new ArgumentOutOfRangeException("device", "Unexpected device type:" + device.ToString() +
                                "for configKey:" + configKey.ToString() + ".");
                        }
                        return InferenceCore._CPU_ThreadNum.ToString();
                    }
                default:
                    {
                        throw new ArgumentOutOfRangeException("configKey", "Unexpected configKey:" + configKey.ToString() +
                            ".");
                    }
            }
        }

        public InferenceCore()
        {
        }

        // Config
        private static volatile int _CPU_ThreadNum = 1;
    }
}
