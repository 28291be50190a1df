/*
 * Turns a set of blocks into a BatchCoordinator for the UI, with one pending group per device set.
 * Blocks are deduplicated and grouped by their owning device set. Within each set, they are put
 * into buckets by the GroupKey that each block's timed event matches. Inside a bucket, a feature
 * group of two or more blocks collapses into one name-filter entry, but only if every one of its
 * blocks owned by this device set is still in the bucket; each remaining block becomes its own
 * link message. Each set's key-to-channel map is passed to GroupFactory.Create and queued with
 * AddPending.
 */
using System;
using System.Collections.Generic;
using Oblania.Controller;
using System.Linq;
using Oblania.Utils;


/// <summary>
/// 把设备中的子项目整理成app,放在另外一个列表中返回给UI
/// </summary>
static class GroupingBuilder
{
    /// <summary>
    /// 把设备中的子项目整理成app,放在另外一个列表中返回给UI
    /// </summary>
    /// <param name="group">需要整理的设备列表</param>
    static public BatchCoordinator BuildGroups(ItemGroup group)
    {
        var devs = group.Blocks;
        return BuildGroupsFromItems(devs);
    }

    static public BatchCoordinator BuildGroupsFromItems(IEnumerable<Block> devs)
    {
        var defItemie = new BatchCoordinator();

        // Copying into a HashSet drops duplicate blocks before grouping.
        var groupedDevs = DeviceProtocolHelpers.GroupLinksByDeviceSet(new HashSet<Block>(devs));

        //第一步，整理设备列表到应用字典
        foreach (var left in groupedDevs)
        {
            /// 应用名称对应的光位置
            var dictApp2Loc = new Dictionary<GroupKey, System.Collections.Generic.ISet<Block>>();
            //逐台注册到应用
            foreach (var right in left.Value)
            {
                var appInfo = DeviceProtocolHelpers.BuildTimedEvent(right);

                //检查播放器列表中，是否有应用相同的，如果有同一个应用则归位整理
                var isContainSameApp = false;
                // Keys are compared with Matches rather than by dictionary lookup, so the scan is
                // linear and the first matching key takes the block.
                foreach (var item in dictApp2Loc)
                {
                    //如果应用名称是同一个，则插入设备列表到应用里面
                    if (appInfo.Matches(item.Key))
                    {
                        item.Value.Add(right);
                        isContainSameApp = true;
                        break;
                    }
                }

                //如果字典列表中没有相同的，那么则新建字典登记,然后把设备插入新生成的列表中
                if (!isContainSameApp)
                {
                    var package = new HashSet<Block>();
                    package.Add(right);
                    dictApp2Loc.Add(appInfo, package);
                }
            }

            //第二步：
            //整理区组相同的项目到列表中
            Dictionary<GroupKey, List<ChannelValue>> packageDict = new Dictionary<GroupKey, List<ChannelValue>>();

            foreach (var dic in dictApp2Loc)
            {
                var mergedStatus = DeviceProtocolHelpers.GroupLinksByFeature(dic.Value);//设备合并整理

                //mergedStatus是整理后的字典列表， 也包含没有合并的，所以无法通过设备的多少来判断是不是合并过来的

                foreach (var locConf in mergedStatus.Keys)
                {
                    // Feature groups holding a single block are left for the per-block pass
                    // further down.
                    if (mergedStatus[locConf].Count > 1)  //大于一的话，相同的才能合并
                    {
                        //遍历这个合并后的设备列表
                        bool isAllInOneGrp = true;
                        foreach (var devItem in locConf.AllBlocks)
                        {
                            //检查是否都是这个区域下的
                            if (devItem.Owner.Id == left.Key.Id && !dic.Value.Contains(devItem))
                            {
                                isAllInOneGrp = false;
                                break;
                            }
                        }

                        //如果都是一个区域的设备列表
                        if (isAllInOneGrp)
                        {
                            var app = dic.Key;
                            //先检查是否有已经添加过这个堆栈
                            if (packageDict.ContainsKey(app))
                            {
                                packageDict[app].Add(DeviceProtocolHelpers.CreateNameFilter(locConf));
                            }
                            else
                            {
                                packageDict.Add(dic.Key, new List<ChannelValue>() { DeviceProtocolHelpers.CreateNameFilter(locConf) });
                            }

                            //登记到应用里面，并删除设备运行状态的登记
                            foreach (var item in mergedStatus[locConf])
                            {
                                // Removing merged blocks here keeps them from also being emitted
                                // one by one in the leftover pass.
                                dic.Value.Remove(item);
                            }
                        }
                    }
                }

                //把没有合并过的放入应用列表
                if (dic.Value.Count > 0)
                {
                    // ToList is needed because ConvertAll is a List method; each block that was
                    // not merged becomes one link message under the same key.
                    var merged = dic.Value.ToList().ConvertAll(input => DeviceProtocolHelpers.ToLinkMessage(input));

                    if (packageDict.ContainsKey(dic.Key))
                    {
                        packageDict[dic.Key].AddRange(merged);
                    }
                    else
                    {
                        packageDict.Add(dic.Key, merged);
                    }
                }

            }//foreach(var dic in dictApp2Loc)


            var device = left.Key;

            //把整理的设备发送到APP列表
            defItemie.AddPending(device, GroupFactory.Create(DeviceProtocolHelpers.ToDeviceKey(device), packageDict));
        }
        return defItemie;
    }
}
