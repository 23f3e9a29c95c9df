/*
 * Holds a device's parameter catalog, a list of Function groups that each carry Param entries,
 * together with its fault header, and looks parameters up by numeric code. getParam turns a
 * comma-separated code list into new Param copies, in the order the codes are listed. It takes
 * them only from groups whose index is above zero.
 */
using System;
using System.Collections.Generic;

namespace QuaraVo
{
    public class Functions
    {
        public int type { get; set; }//0,1,2,3 没有使用


        /// <summary>
        /// 0,1,2,3
        /// </summary>
        public Mproperty Mproperty { get; set; }
        /// <summary>
        /// 0,1,2,3 没有使用
        /// </summary>
        public InOutput InOutput { get; set; }
        /// <summary>
        /// 固定的参数代码范围 1,2,3,4
        /// </summary>
        public string FixedCode { get; set; }
        /// <summary>
        /// CAN通讯报文
        /// </summary>
        public List<Function> Function = new List<Function>();

        /// <summary>
        /// 故障代码
        /// </summary>
        public FaultHeader  FaultHeader = new FaultHeader();


        /// <summary>
        /// 根据值 #8,9 （120,121,...） 获取参数集合
        /// </summary>
        /// <param name="codeList"></param>
        /// <returns></returns>
        public List<Param> getParam(String codeList)
        {
            List<Param> list = new List<Param>();
            // Empty entries from doubled or trailing commas are dropped. Any entry that is not an
            // integer makes int.Parse throw a FormatException.
            string[] array = codeList.Split(new char[1] { ',' }, StringSplitOptions.RemoveEmptyEntries);//分割符为','
            foreach (var tp in array)
            {
                bool isfind = false;
                // Groups are scanned in list order and the first matching Param wins. A code with
                // no match adds nothing, and a code listed twice is copied twice; "120,121" yields
                // the params with index 120 and 121 when they exist.
                foreach (var f in Function)
                {
                    // Groups with index 0 or below are skipped entirely.
                    if (f.index > 0)//大于零 true 0为false
                    {
                        foreach (var f1 in f.Param)//参数 反映到 集合中
                        {
                            if (f1.index == int.Parse(tp))//如果index = 代码列表中120  则取出改参数
                            {
                                // A new Param is filled field by field, so callers can change the
                                // result without altering the catalog entry.
                                Param parameter = new Param();
                                parameter.index = f1.index;
                                parameter.hex = f1.hex;
                                parameter.image = f1.image;
                                parameter.max = f1.max;
                                parameter.min = f1.min;
                                parameter.Mselect = f1.Mselect;
                                parameter.name = f1.name;
                                parameter.ratio = f1.ratio;
                                parameter.read = f1.read;
                                parameter.select = f1.select;
                                parameter.address = f1.address;
                                parameter.unit = f1.unit;
                                parameter.remark = f1.remark;
                                parameter.init = f1.init;
                                parameter.image = f1.image;
                                list.Add(parameter);
                                isfind = true;
                                break;
                            }
                        }
                        if (isfind)
                        {
                            // Leaves the group loop once a match is found, so later groups holding
                            // the same param index are never consulted.
                            break;
                        }
                    }
                }
            }
            return list;
        }
    }
}
