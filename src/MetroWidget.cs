using System;
using System.Collections.Generic;
using UnityEngine;

public enum MetroAlign {
	Center,
	Left,
	Right
}

/// <summary>
/// A widget on a GameObject in the tree. Layout(zone) takes a rectangle in the parent's space, puts the
/// widget at its centre (or edge, by alignment) plus its offset, and lays the children out in the zone
/// left inside the padding.
/// </summary>
public class MetroWidget : MetroBase {

	public Action OnButtonClicked;

	internal float _mass = 1f;
	protected List<MetroWidget> _childs = new List<MetroWidget>();
	protected Rect _zone;
	protected bool _shown = true;
	protected Rect _childsZone;
	protected MetroStyle _style;
	private Vector3 _offset;
	private float _paddingX;
	private float _paddingY;
	protected MetroAlign _alignment;

	public MetroWidget Parent { get; private set; }

	public float AlignmentOffset { get; set; }

	public void Add(MetroWidget widget) {
		widget.transform.parent = transform;
		widget.Parent = this;
		_childs.Add(widget);
	}

	public MetroBase Remove(MetroWidget widget) {
		widget.Parent._childs.Remove(widget);
		widget.Parent = null;
		return widget;
	}

	public MetroBase Replace(MetroWidget old, MetroWidget widget) {
		widget.transform.parent = transform;
		widget.Parent = this;
		_childs[_childs.IndexOf(old)] = widget;
		old.Parent = null;
		return old;
	}

	public void Clear() {
		foreach (MetroWidget child in _childs.ToArray()) {
			child.Destroy();
		}
	}

	public List<MetroWidget> GetChilds() {
		return _childs;
	}

	public override void Destroy() {
		if (Parent != null) {
			Parent._childs.Remove(this);
		}
		base.Destroy();
	}

	public MetroWidget SetMass(float mass) {
		_mass = mass;
		return this;
	}

	public MetroWidget SetStyle(MetroStyle style) {
		_style = style;
		return this;
	}

	public void SetOffset(Vector3 offset) {
		_offset = offset;
	}

	public void SetPadding(float x, float y) {
		_paddingX = x;
		_paddingY = y;
	}

	public void SetAlignment(MetroAlign alignment) {
		_alignment = alignment;
	}

	public void SetScale(float scale) {
		transform.localScale = new Vector3(scale, scale, scale);
	}

	/// <summary>
	/// Shows or hides what the widget holds now, its own visuals and children, and a button's input; a
	/// child added later keeps its own state.
	/// </summary>
	public void SetActive(bool active) {
		_shown = active;
		foreach (Renderer visual in GetComponents<Renderer>()) {
			visual.enabled = active;
		}
		foreach (Transform child in transform) {
			child.gameObject.SetActive(active);
		}
	}

	public void SetLayer(int layer) {
		MetroSkin.SetLayer(gameObject, layer);
	}

	public void AddSlice9Background(string sprite, MetroSlice9.Slice9Content content = MetroSlice9.Slice9Content.full) {
		MetroSlice9.Create(transform, sprite, content);
	}

	public virtual void Layout(Rect zone) {
		_zone = zone;
		float x = zone.center.x;
		if (_alignment == MetroAlign.Left) {
			x = zone.xMin + AlignmentOffset;
		} else if (_alignment == MetroAlign.Right) {
			x = zone.xMax - AlignmentOffset;
		}
		transform.localPosition = new Vector3(x, zone.center.y, 0f) + _offset;
		_childsZone = new Rect(-zone.width * 0.5f + _paddingX, -zone.height * 0.5f + _paddingY, zone.width - 2f * _paddingX, zone.height - 2f * _paddingY);
		LayoutChilds();
	}

	public virtual void LayoutChilds() {
		foreach (MetroWidget child in _childs) {
			child.Layout(_childsZone);
		}
	}

	public void Reflow() {
		Layout(_zone);
	}
}
