// Folds or unfolds a folder of the list: its depOn / depOff toggle and its dir / dirOpen icon swap.
function toggle(dep, close) {
	var li = dep.parentNode;
	if (close === undefined) close = !li.classList.contains('closed');
	li.classList.toggle('closed', close);
	dep.src = dep.src.replace(close ? 'depOn.gif' : 'depOff.gif', close ? 'depOff.gif' : 'depOn.gif');
	var icon = dep.nextElementSibling;
	icon.src = icon.src.replace(close ? 'dirOpen.gif' : 'dir.gif', close ? 'dir.gif' : 'dirOpen.gif');
}

// Unfolds every folder when one is folded, else folds them all.
function expandAll() {
	var close = document.querySelectorAll('li.closed').length == 0;
	document.querySelectorAll('img.dep').forEach(function (dep) { toggle(dep, close); });
}
