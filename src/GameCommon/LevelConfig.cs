/*
 * Describes interactive level items as data and converts them to and from Hashtable and JSON form:
 * a config with a resource list, items with transform vectors, a mode, free strings and typed
 * parameter blocks (collider, move, camera), plus generic vectors of one to four components. Most
 * types write a key only when its field differs from its initial value, and the readers leave a
 * field untouched when its key is absent, so leaving out defaults still round-trips. InteractItem
 * rebuilds its parameter list by reading each entry's paramType first and then building the
 * matching subclass, and Clone uses this same round trip. Vectors build their tables and lists
 * through a chain of base calls, in the order x, y, z, w.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace GameCommon
{
    /****************** Interact Config ******************/
    [Serializable]
    public class InteractConfig : IDataCell
    {
        public InteractItemType type;
        public string name = string.Empty;
        public List<string> resList = new List<string>();

        public InteractConfig()
        {

        }

        /// <summary>
        /// Unlike InteractItem, every field is written even when empty. The list is wrapped in an
        /// ArrayList to match the type that Deserialize casts the value back to.
        /// </summary>
        public override Hashtable SerializeTable()
        {
            Hashtable data = new Hashtable();
            data["type"] = type.ToString();
            data["name"] = name;
            data["resList"] = new ArrayList(resList);
            return data;
        }

        protected override IDataCell Deserialize(string json)
        {
            // The decoded value is cast with as, so JSON that is not an object gives null and the
            // first ContainsKey call throws. Every key is optional, and a missing key leaves its
            // field at the initial value.
            Hashtable data = MiniJSON_ForGC.JsonDecode(json) as Hashtable;
            if(data.ContainsKey("type"))
            {
                type = Utility.StringToEnum(data["type"].ToString(), InteractItemType.None);
            }
            if (data.ContainsKey("name"))
            {
                name = Utility.StringToString(data["name"].ToString());
            }
            if (data.ContainsKey("resList"))
            {
                ArrayList list = data["resList"] as ArrayList;
                // Each element goes through ToString, so an entry that is not a string is kept as
                // its text form. Entries are appended to the current list.
                foreach(var item in list)
                {
                    resList.Add(Utility.StringToString(item.ToString()));
                }
            }
            return this;
        }
    }

    /****************** Interact Item ******************/
    [Serializable]
    public class InteractItem : IDataCell, ICloneable
    {
        /// <summary>
        /// Stored by member name, so renaming a member changes saved data. Touch is the initial
        /// value, and SerializeTable leaves it out.
        /// </summary>
        public enum InteractModel
        {
            Touch,
            Tap,
            TouchAndTap,
        }

        public InteractItemType type;
        public int modelId;
        public string displayName = string.Empty;
        /// <summary>
        /// All three vectors start at (0,0,0), the same value SerializeTable omits, so a fresh item
        /// has a scale of zero, not one.
        /// </summary>
        public InteractVector3<float> position = new InteractVector3<float>();
        public InteractVector3<float> rotation = new InteractVector3<float>(); 
        public InteractVector3<float> scale = new InteractVector3<float>();
        public InteractModel mode;
        public string simpleData = string.Empty;
        public string simpleData2 = string.Empty;
        public string simpleData3 = string.Empty;
        /// <summary>
        /// AddParam keeps this list to one entry per type, but direct edits can bypass that.
        /// DeserializeParams keeps only collider, move and camera entries.
        /// </summary>
        public List<InteractItemParam> parameters = new List<InteractItemParam>();
        public InteractItem()
        {

        }

        /// <summary>
        /// Strings are shared with the original, which is harmless because they are immutable. A
        /// parameter entry of any type other than the three that DeserializeParams recognizes is
        /// not carried into the clone.
        /// </summary>
        public object Clone()
        {
            // The vectors are new copies, and the parameters are copied through their own table
            // form, so editing the clone leaves the original as it was.
            return new InteractItem
            {
                type = this.type,
                modelId = this.modelId,
                displayName = this.displayName,
                position = new InteractVector3<float>(this.position.x, this.position.y, this.position.z),
                rotation = new InteractVector3<float>(this.rotation.x, this.rotation.y, this.rotation.z),
                scale = new InteractVector3<float>(this.scale.x, this.scale.y, this.scale.z),
                mode = this.mode,
                simpleData = this.simpleData,
                simpleData2 = this.simpleData2,
                simpleData3 = this.simpleData3,
                parameters = DeserializeParams(SerializeParams())
            };
        }

        /// <summary>
        /// Each field is written only when it differs from its initial value (None, 0, empty, zero
        /// vector, Touch), and Deserialize leaves absent keys at those same values. For example, an
        /// item with only modelId 5 yields {"modelId":5,"parameters":[]}. parameters is always
        /// written, even when it is empty.
        /// </summary>
        public override Hashtable SerializeTable()
        {
            Hashtable data = new Hashtable();
            if (type != InteractItemType.None)
            {
                data["type"] = type.ToString();
            }
            if(modelId != 0)
            {
                data["modelId"] = modelId;
            }
            if (displayName != string.Empty)
            {
                data["displayName"] = displayName;
            }
            // A vector is omitted only when all three components are exactly 0f, so (0, 0.001, 0)
            // is still written.
            if(position.x != 0f || position.y != 0f || position.z != 0f)
            {
                data["position"] = position.SerializeTable();
            }
            if (rotation.x != 0f || rotation.y != 0f || rotation.z != 0f)
            {
                data["rotation"] = rotation.SerializeTable();
            }
            if (scale.x != 0f || scale.y != 0f || scale.z != 0f)
            {
                data["scale"] = scale.SerializeTable();
            }
            if (mode != InteractModel.Touch)
            {
                data["mode"] = mode.ToString();
            }
            if(simpleData != string.Empty)
            {
                data["simpleData"] = simpleData;
            }
            if (simpleData2 != string.Empty)
            {
                data["simpleData2"] = simpleData2;
            }
            if (simpleData3 != string.Empty)
            {
                data["simpleData3"] = simpleData3;
            }
            data["parameters"] = SerializeParams();
            return data;
        }

        /// <summary>
        /// Fields are assigned onto this instance, so running it on an item that is already filled
        /// keeps the old values for keys the JSON lacks. parameters, by contrast, is replaced
        /// outright.
        /// </summary>
        protected override IDataCell Deserialize(string json)
        {
            Hashtable data = MiniJSON_ForGC.JsonDecode(json) as Hashtable;
            if(data.ContainsKey("type"))
            {
                type = Utility.StringToEnum(data["type"].ToString(), InteractItemType.None);
            }
            if (data.ContainsKey("modelId"))
            {
                modelId = Utility.StringToInt32(data["modelId"].ToString());
            }
            if (data.ContainsKey("displayName"))
            {
                displayName = Utility.StringToString(data["displayName"].ToString(), string.Empty);
            }
            if (data.ContainsKey("position"))
            {
                // Each vector is read into a new instance and cast back.
                // InteractVector3.DeserializeTable reads x, y and z without checks, so all three
                // keys must be in the stored table.
                position = new InteractVector3<float>().DeserializeTable(data["position"] as Hashtable) as InteractVector3<float>;
            }
            if (data.ContainsKey("rotation"))
            {
                rotation = new InteractVector3<float>().DeserializeTable(data["rotation"] as Hashtable) as InteractVector3<float>;
            }
            if (data.ContainsKey("scale"))
            {
                scale = new InteractVector3<float>().DeserializeTable(data["scale"] as Hashtable) as InteractVector3<float>;
            }
            if (data.ContainsKey("mode"))
            {
                mode = Utility.StringToEnum(data["mode"].ToString(), InteractModel.Touch);
            }
            if (data.ContainsKey("simpleData"))
            {
                simpleData = Utility.StringToString(data["simpleData"].ToString());
            }
            if (data.ContainsKey("simpleData2"))
            {
                simpleData2 = Utility.StringToString(data["simpleData2"].ToString());
            }
            if (data.ContainsKey("simpleData3"))
            {
                simpleData3 = Utility.StringToString(data["simpleData3"].ToString());
            }
            if (data.ContainsKey("parameters"))
            {
                // A missing or non-list value gives null here, which DeserializeParams turns into
                // an empty list.
                parameters = DeserializeParams(data["parameters"] as ArrayList);
            }
            return this;
        }

        /// <summary>
        /// A linear scan that returns the first entry assignable to T. Asking for InteractItemParam
        /// itself therefore returns the first entry of any kind. Returns null when nothing matches.
        /// </summary>
        public T GetParam<T>() where T : InteractItemParam
        {
            foreach(var item in parameters)
            {
                if(item is T)
                {
                    return item as T;
                }
            }
            return null;
        }

        /// <summary>
        /// Refuses a second entry of the same type. Calling AddParam&lt;IIParam_Move&gt;() twice
        /// adds one entry, and the second call returns false. The new entry holds its constructor
        /// values.
        /// </summary>
        public bool AddParam<T>() where T : InteractItemParam, new()
        {
            if(GetParam<T>() != null)
            {
                return false;
            }
            parameters.Add(new T());
            return true;
        }

        /// <summary>
        /// Removes only the first entry that GetParam finds, and reports whether one existed.
        /// </summary>
        public bool RemoveParam<T>() where T : InteractItemParam
        {
            T item = GetParam<T>();
            if (item == null)
            {
                return false;
            }
            parameters.Remove(item);
            return true;
        }

        /// <summary>
        /// Calls each entry's virtual SerializeTable, so every subclass writes its own keys plus
        /// paramType from the base. The result goes into SerializeTable's output and also straight
        /// into DeserializeParams during Clone, with no JSON step in between.
        /// </summary>
        private ArrayList SerializeParams()
        {
            ArrayList list = new ArrayList();
            foreach (var item in parameters)
            {
                list.Add(item.SerializeTable());
            }
            return list;
        }

        /// <summary>
        /// Reads each entry twice. A plain InteractItemParam reads only paramType, and then the
        /// subclass with that class name is built and reads the same table in full. For example,
        /// {"paramType":"IIParam_Move","costTime":2} yields an IIParam_Move with costTime 2.
        /// Entries whose paramType matches none of the three names are dropped. Each list element
        /// must be a Hashtable, or the foreach cast throws.
        /// </summary>
        private List<InteractItemParam> DeserializeParams(ArrayList list)
        {
            List<InteractItemParam> items = new List<InteractItemParam>();
            if (list != null)
            {
                foreach (Hashtable item in list)
                {
                    InteractItemParam param = new InteractItemParam().DeserializeTable(item);
                    if (param.paramType == typeof(IIParam_Collider).Name)
                    {
                        items.Add( new IIParam_Collider().DeserializeTable(item));
                    }
                    else if (param.paramType == typeof(IIParam_Move).Name)
                    {
                        items.Add(new IIParam_Move().DeserializeTable(item));
                    }
                    else if(param.paramType == typeof(IIParam_Camera).Name)
                    {
                        items.Add(new IIParam_Camera().DeserializeTable(item));
                    } 
                }
            }
            return items;
        }
    }

    /****************** Interact Item Param ******************/
    [Serializable]
    public class InteractItemParam : IDataCell
    {
        /// <summary>
        /// Holds the runtime class name, which DeserializeParams compares with typeof(...).Name to
        /// choose the subclass. Renaming a parameter class therefore changes what is saved and what
        /// can be read back.
        /// </summary>
        public string paramType;
      
        public InteractItemParam()
        {
            // GetType() returns the most derived class even inside the base constructor, so new
            // IIParam_Camera() gets "IIParam_Camera".
            paramType = GetType().Name;
        }

        /// <summary>
        /// Subclasses start from this table, which is how paramType ends up in every serialized
        /// parameter.
        /// </summary>
        public override Hashtable SerializeTable()
        {
            Hashtable data = new Hashtable();
            data["paramType"] = paramType;
            return data;
        }

        protected override IDataCell Deserialize(string json)
        {
            Hashtable data = MiniJSON_ForGC.JsonDecode(json) as Hashtable;
            if(data.ContainsKey("paramType"))
            {
                paramType = Utility.StringToString(data["paramType"].ToString());
            }
            return this;
        }

        /// <summary>
        /// The table-based reader, used when the data is already decoded, as in DeserializeParams.
        /// Subclasses call it first to pick up paramType and then read their own keys.
        /// </summary>
        public virtual InteractItemParam DeserializeTable(Hashtable data)
        {
            if (data.ContainsKey("paramType"))
            {
                paramType = Utility.StringToString(data["paramType"].ToString());
            }
            return this;
        }
    }

    [Serializable]
    public class IIParam_Collider : InteractItemParam
    {
        /// <summary>
        /// Stored by member name, and Default is left out when serializing.
        /// </summary>
        public enum ColliderType
        {
            Default,
            Box,
            Sphere,
            Mesh,
        }

        public ColliderType colliderType = ColliderType.Default;
        public bool customSize = false;
        public InteractVector3<float> center = new InteractVector3<float>();
        public InteractVector3<float> size = new InteractVector3<float>();
        public float radius;

        public IIParam_Collider()
        {

        }

        /// <summary>
        /// True only when every field is at its initial value, which are the same values
        /// SerializeTable leaves out.
        /// </summary>
        public override bool IsDefault
        {
            get
            {
                return colliderType == ColliderType.Default && customSize == false && center.IsDefault &&
                    size.IsDefault && radius == 0;
            }
        }

        public override Hashtable SerializeTable()
        {
            Hashtable data = base.SerializeTable();
            if(colliderType != ColliderType.Default)
            {
                data["colliderType"] = colliderType.ToString();
            }
            // Written only when true, and an absent key reads back as false.
            if(customSize)
            {
                data["customSize"] = customSize;
            }
            if(center.x != 0f || center.y != 0f || center.z != 0f)
            {
                data["center"] = center.SerializeTable();
            }
            if (size.x != 0f || size.y != 0f || size.z != 0f)
            {
                data["size"] = size.SerializeTable();
            }
            if(radius != 0)
            {
                data["radius"] = radius;
            }
            return data;
        }

        public override InteractItemParam DeserializeTable(Hashtable data)
        {
            // The base call reads paramType before the collider's own keys.
            base.DeserializeTable(data);
            if (data.ContainsKey("colliderType"))
            {
                colliderType = Utility.StringToEnum<ColliderType>(data["colliderType"].ToString(), ColliderType.Default);
            }
            if (data.ContainsKey("customSize"))
            {
                customSize = Utility.StringToBoolean(data["customSize"].ToString(), false);
            }
            if (data.ContainsKey("center"))
            {
                center = new InteractVector3<float>().DeserializeTable(data["center"] as Hashtable) as InteractVector3<float>;
            }
            if (data.ContainsKey("size"))
            {
                size = new InteractVector3<float>().DeserializeTable(data["size"] as Hashtable) as InteractVector3<float>;
            }
            if (data.ContainsKey("radius"))
            {
                radius = Utility.StringToSingle(data["radius"].ToString());
            }
            return this;
        }

        /// <summary>
        /// Reads the same keys as DeserializeTable but from JSON, and does not read paramType,
        /// which keeps the class name the constructor set. A new field must be added to
        /// SerializeTable, to both readers and to IsDefault.
        /// </summary>
        protected override IDataCell Deserialize(string json)
        {
            Hashtable data = MiniJSON_ForGC.JsonDecode(json) as Hashtable;
            if (data.ContainsKey("colliderType"))
            {
                colliderType = Utility.StringToEnum<ColliderType>(data["colliderType"].ToString(), ColliderType.Default);
            }
            if (data.ContainsKey("customSize"))
            {
                customSize = Utility.StringToBoolean(data["customSize"].ToString(), false);
            }
            if (data.ContainsKey("center"))
            {
                center = new InteractVector3<float>().DeserializeTable(data["center"] as Hashtable) as InteractVector3<float>;
            }
            if (data.ContainsKey("size"))
            {
                size = new InteractVector3<float>().DeserializeTable(data["size"] as Hashtable) as InteractVector3<float>;
            }
            if(data.ContainsKey("radius"))
            {
                radius = Utility.StringToSingle(data["radius"].ToString());
            }
            return this;
        }
    }

    [Serializable]
    public class IIParam_Move : InteractItemParam
    {
        /// <summary>
        /// Stored by member name; Once is the initial value and is left out.
        /// </summary>
        public enum MoveModel
        {
            Once,
            Loop,
            Pingpong,
            WhiteCat,
        }

        public MoveModel moveMode;
        /// <summary>
        /// 整个循环的时间
        /// </summary>
        public float costTime;
        /// <summary>
        /// Waypoints in stored order, each a three-component vector.
        /// </summary>
        public List<InteractVector3<float>> points = new List<InteractVector3<float>>();
        public string whiteCatKey = string.Empty;

        public IIParam_Move()
        {

        }

        public override bool IsDefault
        {
            get
            {
                return moveMode == MoveModel.Once && costTime == 0f &&
                     points.Count == 0 && whiteCatKey == string.Empty;
            }
        }

        /// <summary>
        /// points is always written, as an empty list when there are none. The point tables are
        /// wrapped in an ArrayList because DeserializeTable reads them with an as ArrayList cast.
        /// During Clone this table reaches that cast directly, without JSON.
        /// </summary>
        public override Hashtable SerializeTable()
        {
            Hashtable data = base.SerializeTable();
            if (moveMode != MoveModel.Once)
            {
                data["moveMode"] = moveMode.ToString();
            }
            if (costTime != 0)
            {
                data["costTime"] = costTime;
            }
            if (whiteCatKey != string.Empty)
            {
                data["whiteCatKey"] = whiteCatKey;
            }
            List<Hashtable> pointList = new List<Hashtable>();
            foreach (var item in points)
            {
                pointList.Add(item.SerializeTable());
            }
            data["points"] = new ArrayList(pointList);
            return data;
        }

        public override InteractItemParam DeserializeTable(Hashtable data)
        {
            base.DeserializeTable(data);
            if (data.ContainsKey("moveMode"))
            {
                moveMode = Utility.StringToEnum(data["moveMode"].ToString(), MoveModel.Once);
            }
            if (data.ContainsKey("costTime"))
            {
                costTime = Utility.StringToSingle(data["costTime"].ToString());
            }
            if (data.ContainsKey("whiteCatKey"))
            {
                whiteCatKey = Utility.StringToString(data["whiteCatKey"].ToString());
            }
            // Points are appended to the current list. On the fresh instance that
            // DeserializeParams builds, that list starts empty, so the result matches what was
            // stored. Each entry must hold x, y and z.
            if (data.ContainsKey("points"))
            {
                ArrayList list = data["points"] as ArrayList;
                foreach (var item in list)
                {
                    InteractVector3<float> pos = new InteractVector3<float>().DeserializeTable(item as Hashtable) as InteractVector3<float>;
                    points.Add(pos);
                }
            }
            return this;
        }

        /// <summary>
        /// Mirrors DeserializeTable for JSON input but does not read paramType. The two readers
        /// must be kept in step.
        /// </summary>
        protected override IDataCell Deserialize(string json)
        {
            Hashtable data = MiniJSON_ForGC.JsonDecode(json) as Hashtable;
            if (data.ContainsKey("moveMode"))
            {
                moveMode = Utility.StringToEnum(data["moveMode"].ToString(), MoveModel.Once);
            }
            if (data.ContainsKey("costTime"))
            {
                costTime = Utility.StringToSingle(data["costTime"].ToString());
            }
            if (data.ContainsKey("whiteCatKey"))
            {
                whiteCatKey = Utility.StringToString(data["whiteCatKey"].ToString());
            }
            if (data.ContainsKey("points"))
            {
                ArrayList list = data["points"] as ArrayList;
                foreach (var item in list)
                {
                    InteractVector3<float> pos = new InteractVector3<float>().DeserializeTable(item as Hashtable) as InteractVector3<float>;
                    points.Add(pos);
                }
            }
            return this;
        }
    }

    [Serializable]
    public class IIParam_Camera : InteractItemParam
    {
        /// <summary>
        /// Stored by member name; ZoomIn is the initial value and is left out.
        /// </summary>
        public enum CameraMode
        {
            ZoomIn,
            ZoomOut,
            ChangePostion,
            ChangeAngle,
            PathMove,
            AlwaysFollow,
        }

        /// <summary>
        /// Stored by member name, with Linear left out. Reordering members does not affect saved
        /// data, but renaming them does.
        /// </summary>
        public enum TweenMethod
        {
            Linear,
            Square,
            Random,
            EaseIn,
            EaseOut,
            EaseInEaseOut,
            EaseInStrong,
            EaseOutStrong,
            EaseInEaseOutStrong,
            BackInEaseOut,
            EaseInBackOut,
            BackInBackOut,
            Triangle,
            Parabolic,
            Bell,
            Sine,
        }

        public CameraMode cameraMode;
        public float delay;
        public float duration;
        public float fadeTime;
        public float revertTime;
        public InteractVector3<float> targetPos = new InteractVector3<float>();
        public InteractVector3<float> targetRot = new InteractVector3<float>();
        public float zoomDis;
        public TweenMethod method;

        public IIParam_Camera()
        {

        }

        /// <summary>
        /// Checks exactly the fields SerializeTable can leave out, so it is true when the
        /// serialized table would hold only paramType.
        /// </summary>
        public override bool IsDefault
        {
            get
            {
                return cameraMode == CameraMode.ZoomIn && delay == 0f && duration == 0f &&
                    fadeTime == 0f && revertTime == 0f && targetPos.IsDefault && targetRot.IsDefault &&
                    zoomDis == 0f && method == TweenMethod.Linear;
            }
        }

        /// <summary>
        /// For example, duration 1.5 with every other field at its initial value yields
        /// {"paramType":"IIParam_Camera","duration":1.5}.
        /// </summary>
        public override Hashtable SerializeTable()
        {
            Hashtable data = base.SerializeTable();
            if(cameraMode != CameraMode.ZoomIn)
            {
                data["cameraMode"] = cameraMode.ToString();
            }
            if(delay != 0f)
            {
                data["delay"] = delay;
            }
            if (duration != 0f)
            {
                data["duration"] = duration;
            }
            if (fadeTime != 0f)
            {
                data["fadeTime"] = fadeTime;
            }
            if (revertTime != 0f)
            {
                data["revertTime"] = revertTime;
            }
            if (targetPos.x != 0f || targetPos.y != 0f || targetPos.z != 0f)
            {
                data["targetPos"] = targetPos.SerializeTable();
            }
            if (targetRot.x != 0f || targetRot.y != 0f || targetRot.z != 0f)
            {
                data["targetRot"] = targetRot.SerializeTable();
            }
            if (zoomDis != 0f)
            {
                data["zoomDis"] = zoomDis;
            }
            if(method != TweenMethod.Linear)
            {
                data["method"] = method.ToString();
            }
            return data;
        }

        /// <summary>
        /// The base call sets paramType first, then each present key overrides its field. Absent
        /// keys keep the constructor values.
        /// </summary>
        public override InteractItemParam DeserializeTable(Hashtable data)
        {
            base.DeserializeTable(data);
            if (data.ContainsKey("cameraMode"))
            {
                cameraMode = Utility.StringToEnum<CameraMode>(data["cameraMode"].ToString(), CameraMode.ZoomIn);
            }
            if (data.ContainsKey("delay"))
            {
                delay = Utility.StringToSingle(data["delay"].ToString());
            }
            if (data.ContainsKey("duration"))
            {
                duration = Utility.StringToSingle(data["duration"].ToString());
            }
            if (data.ContainsKey("fadeTime"))
            {
                fadeTime = Utility.StringToSingle(data["fadeTime"].ToString());
            }
            if (data.ContainsKey("revertTime"))
            {
                revertTime = Utility.StringToSingle(data["revertTime"].ToString());
            }
            if (data.ContainsKey("targetPos"))
            {
                targetPos = new InteractVector3<float>().DeserializeTable(data["targetPos"] as Hashtable) as InteractVector3<float>;
            }
            if (data.ContainsKey("targetRot"))
            {
                targetRot = new InteractVector3<float>().DeserializeTable(data["targetRot"] as Hashtable) as InteractVector3<float>;
            }
            if (data.ContainsKey("zoomDis"))
            {
                zoomDis = Utility.StringToSingle(data["zoomDis"].ToString());
            }
            if (data.ContainsKey("method"))
            {
                method = Utility.StringToEnum<TweenMethod>(data["method"].ToString(), TweenMethod.Linear);
            }
            return this;
        }

        /// <summary>
        /// The JSON counterpart of DeserializeTable. It skips paramType, so any key added to one
        /// reader must be added to the other.
        /// </summary>
        protected override IDataCell Deserialize(string json)
        {
            Hashtable data = MiniJSON_ForGC.JsonDecode(json) as Hashtable;
            if (data.ContainsKey("cameraMode"))
            {
                cameraMode = Utility.StringToEnum<CameraMode>(data["cameraMode"].ToString(), CameraMode.ZoomIn);
            }
            if (data.ContainsKey("delay"))
            {
                delay = Utility.StringToSingle(data["delay"].ToString());
            }
            if (data.ContainsKey("duration"))
            {
                duration = Utility.StringToSingle(data["duration"].ToString());
            }
            if (data.ContainsKey("fadeTime"))
            {
                fadeTime = Utility.StringToSingle(data["fadeTime"].ToString());
            }
            if (data.ContainsKey("revertTime"))
            {
                revertTime = Utility.StringToSingle(data["revertTime"].ToString());
            }
            if (data.ContainsKey("targetPos"))
            {
                targetPos = new InteractVector3<float>().DeserializeTable(data["targetPos"] as Hashtable) as InteractVector3<float>;
            }
            if (data.ContainsKey("targetRot"))
            {
                targetRot = new InteractVector3<float>().DeserializeTable(data["targetRot"] as Hashtable) as InteractVector3<float>;
            }
            if (data.ContainsKey("zoomDis"))
            {
                zoomDis = Utility.StringToSingle(data["zoomDis"].ToString());
            }
            if (data.ContainsKey("method"))
            {
                method = Utility.StringToEnum<TweenMethod>(data["method"].ToString(), TweenMethod.Linear);
            }
            return this;
        }
    }

    /****************** 平台向量 ******************/
    [Serializable]
    public class InteractVector<T> : IDataCell
    {
        /// <summary>
        /// Starts at default(T), which is 0 for numeric T.
        /// </summary>
        public T x = default(T);

        public InteractVector()
        {

        }

        public InteractVector(T x1) : this()
        {
            x = x1;
        }

        /// <summary>
        /// Each subclass calls this first and then adds its own key. For example, an
        /// InteractVector3 of (1,2,3) yields {"x":1,"y":2,"z":3}.
        /// </summary>
        public override Hashtable SerializeTable()
        {
            Hashtable data = new Hashtable();
            data["x"] = x;
            return data;
        }

        /// <summary>
        /// Sealed so that every vector reads JSON through the virtual DeserializeTable, which
        /// dispatches to the most derived override. Subclasses only override the table form.
        /// </summary>
        protected sealed override IDataCell Deserialize(string json)
        {
            Hashtable data = MiniJSON_ForGC.JsonDecode(json) as Hashtable;
            return DeserializeTable(data);
        }

        /// <summary>
        /// The value is turned into text and passed with default(T) to Utility.StringToGeneral. No
        /// ContainsKey check is made, so x must be present: a missing key gives null and ToString
        /// throws. The return type is the base class, so callers cast the result, as InteractItem
        /// does with as InteractVector3&lt;float&gt;.
        /// </summary>
        public virtual InteractVector<T> DeserializeTable(Hashtable data)
        {
            x = Utility.StringToGeneral(data["x"].ToString(), default(T));
            return this;
        }

        /// <summary>
        /// Each override appends its own component to the base list, so InteractVector3(1,2,3)
        /// gives [1,2,3].
        /// </summary>
        public virtual List<T> ToList()
        {
            List<T> result = new List<T>();
            result.Add(x);
            return result;
        }
    }

    [Serializable]
    public class InteractVector2<T> : InteractVector<T>
    {
        public T y = default(T);

        public InteractVector2()
        {

        }

        public InteractVector2(T x1, T y1) : base(x1)
        {
            y = y1;
        }

        public override Hashtable SerializeTable()
        {
            Hashtable data = base.SerializeTable();
            data["y"] = y;
            return data;
        }

        /// <summary>
        /// The base call reads x before y, and y is likewise required to be present.
        /// </summary>
        public override InteractVector<T> DeserializeTable(Hashtable data)
        {
            base.DeserializeTable(data);
            y = Utility.StringToGeneral(data["y"].ToString(), default(T));
            return this;
        }

        public override List<T> ToList()
        {
            List<T> result = base.ToList();
            result.Add(y);
            return result;
        }
    }

    [Serializable]
    public class InteractVector3<T> : InteractVector2<T>
    {
        public T z = default(T);

        public InteractVector3()
        {

        }

        public InteractVector3(T x1, T y1, T z1) : base(x1, y1)
        {
            z = z1;
        }

        public override Hashtable SerializeTable()
        {
            Hashtable data = base.SerializeTable();
            data["z"] = z;
            return data;
        }

        public override InteractVector<T> DeserializeTable(Hashtable data)
        {
            base.DeserializeTable(data);
            z = Utility.StringToGeneral(data["z"].ToString(), default(T));
            return this;
        }

        public override List<T> ToList()
        {
            List<T> result = base.ToList();
            result.Add(z);
            return result;
        }

        /// <summary>
        /// Compares each component with default(T) through Equals, so for float it is true only for
        /// (0,0,0). InteractVector4 inherits this override.
        /// </summary>
        public override bool IsDefault
        {
            get
            {
                return x.Equals(default(T)) && y.Equals(default(T)) && z.Equals(default(T));
            }
        }
    }

    [Serializable]
    public class InteractVector4<T> : InteractVector3<T>
    {
        public T w = default(T);

        public InteractVector4()
        {

        }

        public InteractVector4(T x1, T y1, T z1, T w1) : base(x1, y1, z1)
        {
            w = w1;
        }

        /// <summary>
        /// Adds w after the chain has written x, y and z.
        /// </summary>
        public override Hashtable SerializeTable()
        {
            Hashtable data = base.SerializeTable();
            data["w"] = w;
            return data;
        }

        /// <summary>
        /// All four keys x, y, z and w must be present, because each level reads its own key
        /// without a check.
        /// </summary>
        public override InteractVector<T> DeserializeTable(Hashtable data)
        {
            base.DeserializeTable(data);
            w = Utility.StringToGeneral(data["w"].ToString(), default(T));
            return this;
        }

        public override List<T> ToList()
        {
            List<T> result = base.ToList();
            result.Add(w);
            return result;
        }
    }
}
